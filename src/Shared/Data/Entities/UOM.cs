/*
 * Unit of measure with only the inherited Id, compared by reference.
 */
namespace Shared.Data.Entities;

public class UOM : BaseEntity
{
}
