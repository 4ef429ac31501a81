namespace Shared.Data.Entities;

/// <summary>
/// Links a production run product to a batch it produced into, from StartDate on.
/// </summary>
public class ProductionRunProductBatch : BaseEntity
{
    public ProductionRunProduct? ProductionRunProduct { get; set; }
    public ProductionBatch? ProductionBatch { get; set; }
    public DateTime? StartDate { get; set; }
    public bool IsConfirmed { get; set; }
}
