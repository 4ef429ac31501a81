/*
 * Wraps a pack spec product link; it can be created through New.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class PackSpecProductModel : BaseEntityModel<PackSpecProduct, PackSpecProductModel>, IFactory<PackSpecProduct, PackSpecProductModel>
{
    public PackSpecProductModel(PackSpecProduct packSpecProduct) : base(packSpecProduct)
    {
    }
}
