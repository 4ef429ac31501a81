/*
 * Carries one lane's output: packing centre, product, egg grade and size, lot codes, packing and
 * best-before dates, quantity and GTIN. All thirteen properties are required, so an object
 * initializer must set each one.
 */
namespace Shared.Common.Dtos;
public class LaneOutputDto
{
    public required int Lane { get; set; }
    public required string PackingCenterCode { get; set; }
    public required string PackingCenterName { get; set; }
    public required string ProductName { get; set; }
    public required decimal Quantity { get; set; }
    public required string EggGrade { get; set; }
    public required string EggSize { get; set; }
    public required string EggSizeDescription { get; set; }
    public required string LotCode { get; set; }
    public required string TradeLotCode { get; set; }
    public required DateTime PackingDate { get; set; }
    public required DateTime BestBeforeDate { get; set; }
    public required string Gtin { get; set; }
}
