namespace Shared.Data.Filters;

/// <summary>
/// Selects stock levels; a null member does not filter.
/// </summary>
public class InventoryFilter
{
    public Guid? LocationId { get; set; }
}
