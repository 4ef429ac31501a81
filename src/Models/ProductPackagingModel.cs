/*
 * Wraps a product packaging; it can be created through New.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class ProductPackagingModel : BaseEntityModel<ProductPackaging, ProductPackagingModel>, IFactory<ProductPackaging, ProductPackagingModel>
{
    public ProductPackagingModel(ProductPackaging productPackaging) : base(productPackaging)
    {
    }
}
