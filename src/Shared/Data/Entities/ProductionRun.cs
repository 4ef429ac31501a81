namespace Shared.Data.Entities;

/// <summary>
/// A run on one egg grader: the products it packs and the egg supplies that feed its tracks.
/// </summary>
public class ProductionRun : BaseEntity
{
    public EggGrader? EggGrader { get; set; }
    public Location? OriginLocation { get; set; }
    public List<ProductionRunProduct>? ProductionRunProducts { get; set; }
    public List<ProductionRunSupply>? ProductionRunSupplies { get; set; }
}
