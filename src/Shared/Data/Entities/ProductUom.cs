namespace Shared.Data.Entities;

/// <summary>
/// A further unit of a product, with flags for where it may be used.
/// </summary>
public class ProductUom : BaseEntity
{
    public UOM UOM { get; set; } = null!;
    public bool UseInPurchase { get; set; }
    public bool UseInSales { get; set; }
}
