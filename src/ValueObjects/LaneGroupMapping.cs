namespace Shared.Common.ValueObjects;

/// <summary>
/// The type of EggGraderModel.LaneGroupMappings, which nothing in this library fills or reads.
/// </summary>
public class LaneGroupMapping
{
}
