namespace Shared.Data.Entities;

/// <summary>
/// A grading machine. Its track groups are keyed by group number and list the lanes they feed.
/// </summary>
public class EggGrader : BaseEntity
{
    public string? Code { get; set; }
    public string Name { get; set; } = string.Empty;
    public ulong MachineNumber { get; set; }
    public string ImportPath { get; set; } = string.Empty;
    public string ExportPath { get; set; } = string.Empty;
    public bool HasAccumulator { get; set; }
    public int NumTracks { get; set; }
    public int NumLanes { get; set; }
    public EggGraderType? EggGraderType { get; set; }
    public Location PackingCenterLocation { get; set; } = null!;
    public Dictionary<int, List<int>>? TrackGroupLaneMappings { get; set; }
    public List<EggGraderProduct>? EggGraderProducts { get; set; }
    public List<Location>? LayingHouses { get; set; }
    public List<EggGraderEquipment>? EggGraderEquipments { get; set; }
    public List<EggGraderProductMapping>? EggGraderProductMappings { get; set; }
}
