/*
 * Supply record whose ZonesStr is non-nullable and starts as an empty string, unlike a run
 * product's nullable LanesStr. EggProductionSystemId holds the same kind of id as a product's
 * EggProductionSystemId; the example supply and its eggs product share one Guid. The status, the
 * supplier, the production system, and PavillionId with Pavillon each come as an id beside a
 * navigation.
 */
using Shared.Data.Enums;

namespace Shared.Data.Entities;

/// <summary>
/// Eggs fed into a production run, on the grader tracks listed in ZonesStr (comma-separated).
/// </summary>
public class ProductionRunSupply : BaseEntity
{
    public Guid? ProductionRunId { get; set; }
    public int MobaId { get; set; }
    public EggProducerTypeCode? EggProducerTypeCode { get; set; }
    public DateTime? LayDate { get; set; }
    public InfeedTypeCode? InfeedTypeCode { get; set; }
    public Guid? EggProductionSystemId { get; set; }
    public Guid? PavillionId { get; set; }
    public Guid? SupplierId { get; set; }
    public Guid? LotId { get; set; }
    public bool IsNext { get; set; }
    public int SortOrder { get; set; }
    public string? EggProducerCode { get; set; }
    public string ZonesStr { get; set; } = string.Empty;
    public Guid? ProductionRunSupplyStatusId { get; set; }
    public EggProductionSystem? EggProductionSystem { get; set; }
    public Location? Pavillon { get; set; }
    public Supplier? Supplier { get; set; }
    public ProductionRunSupplyStatus? ProductionRunSupplyStatus { get; set; }
    public List<ProductionRunSupplyBatch>? ProductionRunSupplyBatches { get; set; }
}
