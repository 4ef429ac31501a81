/*
 * Holds the values for a packaging label: product, packing centre, egg grade and sizes, packing
 * and best-before dates, lot codes, quantity and GTIN. All twelve settable properties are
 * required, so object initializers must supply each.
 */
namespace Shared.Common.Dtos;
public class PackagingLabelDto
{
    public required string ProductName { get; set; }
    public required string PackingCenterCode { get; set; }
    public required string PackingCenterName { get; set; }
    public required string EggGradeCode { get; set; }
    public required string SizesCode { get; set; }
    public required string SizesDescription { get; set; }
    public required DateTime PackingDate { get; set; }
    public required DateTime BestBeforeDate { get; set; }
    public required string LotCode { get; set; }
    public required string TradeLotCode { get; set; }
    public required decimal Quantity { get; set; }
    public required string Gtin { get; set; }
    public string? Gs1Barcode1 { get; }
    public string? Gs1Barcode2 { get; }
    public string? QRCode { get; }
}
