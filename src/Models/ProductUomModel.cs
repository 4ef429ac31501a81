/*
 * Edits a product's extra unit and its purchase and sales flags, writing each value to the entity.
 * UOM compares by reference because neither UOM nor BaseEntity overrides Equals, so another
 * instance with the same Id still counts as a change.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class ProductUomModel : BaseEntityModel<ProductUom, ProductUomModel>, IFactory<ProductUom, ProductUomModel>
{
    public ProductUomModel(ProductUom productUom) : base(productUom)
    {
    }

    public UOM UOM
    {
        get => _entity.UOM;
        set => TrackAndUpdateValueField(_entity.UOM, v => _entity.UOM = v, value);
    }

    public bool UseInPurchase
    {
        get => _entity.UseInPurchase;
        set => TrackAndUpdateValueField(_entity.UseInPurchase, v => _entity.UseInPurchase = v, value);
    }

    public bool UseInSales
    {
        get => _entity.UseInSales;
        set => TrackAndUpdateValueField(_entity.UseInSales, v => _entity.UseInSales = v, value);
    }
}
