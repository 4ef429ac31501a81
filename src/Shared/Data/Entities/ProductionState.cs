/*
 * A state identified by its Code, with a SortOrder for ordering states.
 */
namespace Shared.Data.Entities;

public class ProductionState : BaseEntity
{
    public string Code { get; set; } = string.Empty;
    public int SortOrder { get; set; }
}
