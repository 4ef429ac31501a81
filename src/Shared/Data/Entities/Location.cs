/*
 * Entity with only the inherited Id, which is enough to key stock.
 */
namespace Shared.Data.Entities;

public class Location : BaseEntity
{
}
