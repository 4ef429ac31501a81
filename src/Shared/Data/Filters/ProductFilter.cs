namespace Shared.Data.Filters;

/// <summary>
/// Selects products; a null member does not filter.
/// </summary>
public class ProductFilter
{
    public List<Guid>? ProductTypeIds { get; set; }
    public Guid? EggGradeId { get; set; }
    public Guid? EggProductionSystemId { get; set; }
}
