/*
 * Product category with a Code, which is empty until it is set.
 */
namespace Shared.Data.Entities;

public class ProductType : BaseEntity
{
    public string Code { get; set; } = string.Empty;
}
