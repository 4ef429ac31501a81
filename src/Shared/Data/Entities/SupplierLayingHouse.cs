/*
 * Entity with only the inherited Id, listed on a Supplier.
 */
namespace Shared.Data.Entities;

public class SupplierLayingHouse : BaseEntity
{
}
