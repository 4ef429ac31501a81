namespace Shared.Data.Entities;

/// <summary>
/// Links a production run supply to a batch it fed.
/// </summary>
public class ProductionRunSupplyBatch : BaseEntity
{
    public ProductionRunSupply? ProductionRunSupply { get; set; }
    public ProductionBatch? ProductionBatch { get; set; }
    public bool IsConfirmed { get; set; }
}
