/*
 * Entity with only the inherited Id, referenced by each run supply.
 */
namespace Shared.Data.Entities;

public class ProductionRunSupplyStatus : BaseEntity
{
}
