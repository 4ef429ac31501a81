/*
 * A numbered pack spec level, optionally linked to the level before it.
 */
namespace Shared.Data.Entities;

public class PackSpecLevel : BaseEntity
{
    public int LevelNumber { get; set; }
    public PackSpecLevel? PreviousPackSpecLevel { get; set; }
}
