/*
 * Holds one packing material product and its Quantity within a packaging.
 */
namespace Shared.Data.Entities;

public class ProductPackagingLine : BaseEntity
{
    public Product Product { get; set; } = null!;
    public decimal Quantity { get; set; }
}
