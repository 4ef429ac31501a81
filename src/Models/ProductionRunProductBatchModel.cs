using Shared.Data.Entities;

namespace Shared.Common.Models;

/// <summary>
/// A run product's link to a batch, holding the models of both sides, which the caller shares.
/// </summary>
public class ProductionRunProductBatchModel : BaseEntityModel<ProductionRunProductBatch, ProductionRunProductBatchModel>
{
    public ProductionRunProductBatchModel(ProductionRunProductBatch productionRunProductBatch,
        ProductionRunProductModel? productionRunProduct, ProductionBatchModel? productionBatch) : base(productionRunProductBatch)
    {
        ProductionRunProduct = productionRunProduct;
        ProductionBatch = productionBatch;
    }

    public DateTime? StartDate => _entity.StartDate;
    public ProductionRunProductModel? ProductionRunProduct { get; }
    public ProductionBatchModel? ProductionBatch { get; }
}
