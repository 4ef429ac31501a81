/*
 * Entity with only the inherited Id, listed on a Product.
 */
namespace Shared.Data.Entities;

public class ProductHandlingUnitTypeMapping : BaseEntity
{
}
