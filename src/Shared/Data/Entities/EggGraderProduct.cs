/*
 * Entity with only the inherited Id, listed under an EggGrader.
 */
namespace Shared.Data.Entities;

public class EggGraderProduct : BaseEntity
{
}
