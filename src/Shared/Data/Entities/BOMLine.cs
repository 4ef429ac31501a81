/*
 * Pairs one component product with its ProductQuantity within a BOM.
 */
namespace Shared.Data.Entities;

public class BOMLine : BaseEntity
{
    public Product Product { get; set; } = null!;
    public decimal ProductQuantity { get; set; }
}
