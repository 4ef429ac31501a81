namespace Shared.Data.Entities;

/// <summary>
/// One way of packing a product; its lines give the packing material per unit.
/// </summary>
public class ProductPackaging : BaseEntity
{
    public List<ProductPackagingLine>? ProductPackagingLines { get; set; }
}
