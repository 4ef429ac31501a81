using Shared.Data.Entities;

namespace Shared.Common.Models;

/// <summary>
/// A run supply's link to a batch, holding the models of both sides, which the caller shares.
/// </summary>
public class ProductionRunSupplyBatchModel : BaseEntityModel<ProductionRunSupplyBatch, ProductionRunSupplyBatchModel>
{
    public ProductionRunSupplyBatchModel(ProductionRunSupplyBatch productionRunSupplyBatch,
        ProductionRunSupplyModel? productionRunSupply, ProductionBatchModel? productionBatch) : base(productionRunSupplyBatch)
    {
        ProductionRunSupply = productionRunSupply;
        ProductionBatch = productionBatch;
    }

    public ProductionRunSupplyModel? ProductionRunSupply { get; }
    public ProductionBatchModel? ProductionBatch { get; }
}
