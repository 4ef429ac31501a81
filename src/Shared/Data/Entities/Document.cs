/*
 * Entity with only the inherited Id; ProductionBatch and ProductionRunProduct reference it.
 */
namespace Shared.Data.Entities;

public class Document : BaseEntity
{
}
