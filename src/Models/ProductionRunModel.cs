using Shared.Data.Entities;

namespace Shared.Common.Models;

/// <summary>
/// Wraps a production run. Its products and supplies are built with one shared list of batch
/// models, so a batch they have in common has one model.
/// </summary>
public class ProductionRunModel : BaseEntityModel<ProductionRun, ProductionRunModel>, IFactory<ProductionRun, ProductionRunModel>
{
    public ProductionRunModel(ProductionRun productionRun) : base(productionRun)
    {
        var productionBatchModels = new List<ProductionBatchModel>();
        ProductionRunProducts = (productionRun.ProductionRunProducts ?? [])
            .Select(p => new ProductionRunProductModel(p, productionBatchModels)).ToList();
        ProductionRunSupplies = (productionRun.ProductionRunSupplies ?? [])
            .Select(s => new ProductionRunSupplyModel(s, productionBatchModels)).ToList();
    }

    public EggGrader? EggGrader => _entity.EggGrader;
    public Location? OriginLocation => _entity.OriginLocation;
    public List<ProductionRunProductModel> ProductionRunProducts { get; }
    public List<ProductionRunSupplyModel> ProductionRunSupplies { get; }
    public IEnumerable<ProductionRunProductModel> ActiveProductionRunProducts => ProductionRunProducts.Where(p => p.IsActive);
}
