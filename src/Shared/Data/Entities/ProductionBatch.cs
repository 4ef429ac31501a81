/*
 * Batch record in which ProductionDate, StartDateTime, BatchCode, Series, ProductionRun and
 * PackingCenterLocation are non-nullable. The end time, trade lot, producer code and the lay and
 * best-before dates may be null. Three confirmation flags cover finished goods, byproducts and
 * waste, beside IsAwaitingConfirmation. The two link lists are the batch's side of
 * ProductionRunProductBatch and ProductionRunSupplyBatch, whose ProductionBatch property points
 * back to the batch.
 */
namespace Shared.Data.Entities;

/// <summary>
/// A lot of graded eggs, with the run products that packed it and the supplies that fed it.
/// </summary>
public class ProductionBatch : BaseEntity
{
    public DateTime ProductionDate { get; set; }
    public int LotSequenceNumber { get; set; }
    public string BatchCode { get; set; } = string.Empty;
    public string? TradeLotCode { get; set; }
    public DateTime StartDateTime { get; set; }
    public DateTime? EndDateTime { get; set; }
    public string? EggProducerCode { get; set; }
    public DateTime? LayDate { get; set; }
    public DateTime? BestBeforeDate { get; set; }
    public bool FinishedGoodsConfirmed { get; set; }
    public bool ByproductsConfirmed { get; set; }
    public bool WasteConfirmed { get; set; }
    public bool IsAwaitingConfirmation { get; set; }
    public Series Series { get; set; } = null!;
    public ProductionRun ProductionRun { get; set; } = null!;
    public Location PackingCenterLocation { get; set; } = null!;
    public EggProductionSystem? EggProductionSystem { get; set; }
    public Document? ProductionBatchDocument { get; set; }
    public List<ProductionRunProductBatch>? ProductionRunProductBatches { get; set; }
    public List<ProductionRunSupplyBatch>? ProductionRunSupplyBatches { get; set; }
}
