/*
 * Entity with only the inherited Id, referenced by EggGrader.EggGraderType.
 */
namespace Shared.Data.Entities;

public class EggGraderType : BaseEntity
{
}
