/*
 * Wraps a product supplier link; it can be created through New.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class ProductSupplierModel : BaseEntityModel<ProductSupplier, ProductSupplierModel>, IFactory<ProductSupplier, ProductSupplierModel>
{
    public ProductSupplierModel(ProductSupplier productSupplier) : base(productSupplier)
    {
    }
}
