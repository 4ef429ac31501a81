/*
 * Wraps a product handling unit type mapping; the entity-only constructor is the one New and
 * SyncCollection call.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class ProductHandlingUnitTypeMappingModel : BaseEntityModel<ProductHandlingUnitTypeMapping, ProductHandlingUnitTypeMappingModel>, IFactory<ProductHandlingUnitTypeMapping, ProductHandlingUnitTypeMappingModel>
{
    public ProductHandlingUnitTypeMappingModel(ProductHandlingUnitTypeMapping productHandlingUnitTypeMapping) : base(productHandlingUnitTypeMapping)
    {
    }
}
