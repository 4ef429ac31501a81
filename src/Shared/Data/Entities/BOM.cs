namespace Shared.Data.Entities;

/// <summary>
/// Bill of materials of a product; its lines give the quantity of each component per unit.
/// </summary>
public class BOM : BaseEntity
{
    public List<BOMLine>? Lines { get; set; }
}
