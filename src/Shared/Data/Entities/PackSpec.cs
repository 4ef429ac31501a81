namespace Shared.Data.Entities;

/// <summary>
/// How a handling unit is built up, level by level, and which products it may hold.
/// </summary>
public class PackSpec : BaseEntity
{
    public string? Code { get; set; }
    public string Name { get; set; } = string.Empty;
    public bool Active { get; set; }
    public HandlingUnitType? HandlingUnitType { get; set; }
    public List<PackSpecLevel>? PackSpecLevels { get; set; }
    public List<PackSpecProduct>? PackSpecProducts { get; set; }
}
