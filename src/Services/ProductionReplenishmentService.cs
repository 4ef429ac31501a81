/*
 * Builds the list of materials a production run needs on hand, combining stock at the run's origin
 * location with what the run's products consume. CalculateReplenishmentsAsync first works out
 * which egg grader track groups are in scope. It then adds finished-goods egg products fed by
 * matching supplies, followed by packing material from each active product's BOM, current
 * packaging and optionally next packaging, each scaled by planned quantity. Entries are merged per
 * product id, so a product used in several places gets one entry whose Quantity is the sum. When
 * the whole run is calculated, every other product stocked at the location is appended as not
 * required, and AreAllReplenishmentsOkAsync reduces a fresh calculation to one flag.
 */
using Shared.Common.Models;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

namespace Shared.Common.Services;

/// <summary>
/// Holds no state besides the three injected services, so each call reads product types, stock
/// levels and products afresh and reflects the data at call time.
/// </summary>
public class ProductionReplenishmentService
{
    /// <summary>
    /// Product types are used to find the finished goods type, inventory to read stock at the
    /// origin location, and products to resolve which egg product a supply delivers.
    /// </summary>
    private readonly IInventoryService _inventoryService;
    private readonly IProductService _productService;
    private readonly IProductTypeService _productTypeService;

    public ProductionReplenishmentService(IInventoryService inventoryService, IProductService productService, IProductTypeService productTypeService)
    {
        _inventoryService = inventoryService;
        _productService = productService;
        _productTypeService = productTypeService;
    }

    /// <summary>
    /// Calculates the replenishment list for a specific ProductionRunProduct or the entire ProductionRunModel if none is specified.
    /// </summary>
    /// <param name="productionRunModel">The production run model. Must contain an EggGrader.</param>
    /// <param name="productionRunProductId">Optional ID of the production run product to filter by.</param>
    /// <returns>A list of replenishments.. in real life we could use it on production run product basis</returns>
    public async Task<List<ProductionReplenishmentModel>> CalculateReplenishmentsAsync(ProductionRunModel productionRunModel, Guid? productionRunProductId = null, bool includeNextPackaging = false)
    {
        // The grader's track lane mappings decide which supplies apply, so without it the method
        // stops before any service call.
        if (productionRunModel.EggGrader == null)
        {
            throw new ArgumentException("ProductionRunModel must have an EggGrader defined.");
        }

        var eggGraderModel = new EggGraderModel(productionRunModel.EggGrader);
        // Keys of the track lane mappings are the track group ids; supply zones are later compared
        // against them as integers.
        var trackGroupIds = eggGraderModel.TrackLaneMappings.Select(tm => tm.Key).ToList();

        // An empty mapping would make every supply fail the zone check, so it is raised as an
        // error instead of silently returning a list with no eggs.
        if (!trackGroupIds.Any())
        {
            throw new Exception("EggGrader does not have any TrackGroupLaneMappings defined.");
        }

        // Support filtering by production run product.
        if (productionRunProductId.HasValue)
        {
            // This lookup uses ProductionRunProducts, while the consumption loop below uses
            // ActiveProductionRunProducts, so a product that is found here but is not active
            // passes this check yet contributes no packing material.
            var productionRunProduct = productionRunModel.ProductionRunProducts.FirstOrDefault(p => p.Id == productionRunProductId.Value);
            if (productionRunProduct == null)
            {
                throw new ArgumentException("ProductionRunProduct with the specified ID not found in ProductionRunModel.");
            }

            // Keeps only track groups sharing at least one lane with the chosen product; for
            // example, group 1 on lanes A and B and group 2 on lanes C and D, with the product on
            // lane B, leaves only group 1.
            trackGroupIds = eggGraderModel.TrackLaneMappings.Where(tm => tm.Value.Intersect(productionRunProduct.Lanes).Any()).Select(tm => tm.Key).ToList();
        }

        // Get type
        var productType = (await _productTypeService.GetAllAsync()).First(pt => pt.Code == "finishedgoods");

        // Entries are appended in a fixed order: supply eggs, then packing material, then
        // unrequired stock. Each later step looks up earlier entries by product id.
        var list = new List<ProductionReplenishmentModel>();
        // We work with actuals, not with planned

        var stockLevels = await _inventoryService.GetStockLevelsAsync(new InventoryFilter
        {
            LocationId = productionRunModel.OriginLocation?.Id
        });

        // Stock rows without a product are dropped, and the rest are grouped so that a product
        // with several stock rows is looked up once and its Available values are summed.
        var productIdToStockLevel = stockLevels
            .Where(sl => sl.ProductId.HasValue)
            .GroupBy(sl => sl.ProductId!.Value)
            .ToDictionary(g => g.Key, g => g.ToList());


        // First collect the required supplies 
        // We need to find out what are the actual eggs we will be supplied with
        // Supplies are required 100% no matter the capacity 
        foreach (var supply in productionRunModel.ProductionRunSupplies)
        {
            // Zones are strings parsed to ints, so a non-numeric zone throws FormatException. A
            // supply is kept when any of its zones is an in-scope track group.
            if (!supply.Zones.Select(p => int.Parse(p)).Intersect(trackGroupIds).Any())
            {
                continue;
            }

            // Input infeed supplies are skipped and never produce an entry.
            if (supply.InfeedTypeCode == Data.Enums.InfeedTypeCode.Input)
            {
                continue;
            }

            // we found supply that is being supplied to some of the required track groups
            // next step.. find the product that is being supplied

            var productFilter = new ProductFilter
            {
                ProductTypeIds = new() { productType.Id!.Value },
                EggGradeId = EggGrade.AId,
                EggProductionSystemId = supply.EggProductionSystemId
            };

            // Asks for finished goods of grade A from the supply's production system, with
            // ProductType requested as an include.
            var products = await _productService.GetAllAsync(productFilter, new[] { "ProductType" });

            // Only an unambiguous match is used; zero or several matching products leave the
            // supply without an entry and raise no error.
            if (products.Count == 1)
            {
                Product product = products.First();
                var replenishment = list.FirstOrDefault(r => r.Product.Id == product.Id);
                if (replenishment == null)
                {
                    replenishment = new ProductionReplenishmentModel
                    {
                        IsRequired = true,
                        Product = product,
                        Quantity = 0,
                        Stock = 0
                    };

                    // Stock is the sum of Available over every stock row of the product at the
                    // location, and each row becomes a line pointing back to its parent. A product
                    // without stock gets Stock 0 and no lines.
                    foreach (var stockLevel in productIdToStockLevel.TryGetValue(replenishment.Product.Id!.Value, out var productStockLevels) ? productStockLevels : new List<StockLevel>())
                    {
                        replenishment.Stock += stockLevel.Available;

                        var rLine = new ProductionReplenishmentLineModel
                        {
                            Parent = replenishment,
                            StockLevel = stockLevel,
                        };

                        replenishment.Lines.Add(rLine);
                    }

                    list.Add(replenishment);
                }

                // Egg entries are marked required but keep Quantity 0; two supplies resolving to
                // the same product still give a single entry.
                replenishment!.Quantity += 0; // there is no quantity in this case
            }
        }

        // When a product id is given, the list narrows to that one product, or to none if it is
        // not active.
        var productionRunProducts = productionRunModel.ActiveProductionRunProducts.ToList();

        if (productionRunProductId != null)
        {
            productionRunProducts = productionRunProducts.Where(p => p.Id == productionRunProductId).ToList();
        }

        foreach (var productionRunProduct in productionRunProducts)
        {
            // A run product missing its Product, BOM or packaging is skipped entirely, including
            // its next packaging.
            if (productionRunProduct.Product == null || productionRunProduct.BOM == null || productionRunProduct.ProductPackaging == null)
                continue;

            // Process main BOM lines.
            if (productionRunProduct.BOM.Lines != null && productionRunProduct.BOM.Lines.Count > 0)
            {
                foreach (var bomLine in productionRunProduct.BOM.Lines)
                {
                    // Only lines whose product type code is packingmaterial count; other BOM
                    // components add nothing.
                    if (bomLine.Product.ProductType.Code != "packingmaterial")
                    {
                        continue;
                    }

                    var replenishment = list.FirstOrDefault(r => r.Product.Id == bomLine.Product.Id);
                    if (replenishment == null)
                    {
                        replenishment = new ProductionReplenishmentModel
                        {
                            IsRequired = true,
                            Product = bomLine.Product,
                            Quantity = 0,
                            Stock = 0
                        };

                        foreach (var stockLevel in productIdToStockLevel.TryGetValue(replenishment.Product.Id!.Value, out var productStockLevels) ? productStockLevels : new List<StockLevel>())
                        {
                            replenishment.Stock += stockLevel.Available;

                            var rLine = new ProductionReplenishmentLineModel
                            {
                                Parent = replenishment,
                                StockLevel = stockLevel,
                            };

                            replenishment.Lines.Add(rLine);
                        }

                        list.Add(replenishment);
                    }

                    // Demand is per-unit quantity times planned quantity, so 2 per unit for 500
                    // planned adds 1000. The same product across BOM lines, packaging lines or run
                    // products keeps accumulating on one entry.
                    replenishment!.Quantity += bomLine.ProductQuantity * productionRunProduct.PlannedQuantity;
                }
            }

            // Process packaging material from the current packaging.
            if (productionRunProduct.ProductPackaging.ProductPackagingLines != null && productionRunProduct.ProductPackaging.ProductPackagingLines.Count > 0)
            {
                foreach (var packagingLine in productionRunProduct.ProductPackaging.ProductPackagingLines)
                {
                    if (packagingLine.Product.ProductType.Code != "packingmaterial")
                    {
                        continue;
                    }

                    // Packaging lines share entries with BOM lines, so a material appearing in
                    // both adds both amounts.
                    var replenishment = list.FirstOrDefault(r => r.Product.Id == packagingLine.Product.Id);
                    if (replenishment == null)
                    {
                        replenishment = new ProductionReplenishmentModel
                        {
                            IsRequired = true,
                            Product = packagingLine.Product,
                            Quantity = 0,
                            Stock = 0
                        };

                        foreach (var stockLevel in productIdToStockLevel.TryGetValue(replenishment.Product.Id!.Value, out var productStockLevels) ? productStockLevels : new List<StockLevel>())
                        {
                            replenishment.Stock += stockLevel.Available;

                            var rLine = new ProductionReplenishmentLineModel
                            {
                                Parent = replenishment,
                                StockLevel = stockLevel,
                            };

                            replenishment.Lines.Add(rLine);
                        }

                        list.Add(replenishment);
                    }

                    // For example, packaging Quantity 1 with 500 planned adds 500 on top of
                    // whatever the BOM already contributed for that material.
                    replenishment!.Quantity += packagingLine.Quantity * productionRunProduct.PlannedQuantity;
                }
            }

            // only include it if there is no particular production run product being calculated or if requested
            if ((productionRunProductId == null || includeNextPackaging) && productionRunProduct.NextProductPackaging != null && productionRunProduct.NextProductPackaging.ProductPackagingLines != null && productionRunProduct.NextProductPackaging.ProductPackagingLines.Count > 0)
            {
                // Process packaging material from the next packaging
                foreach (var packagingLine in productionRunProduct.NextProductPackaging.ProductPackagingLines)
                {
                    // Next packaging is also scaled by the current product's PlannedQuantity,
                    // reserving material for the same volume as the current packaging.
                    if (packagingLine.Product.ProductType.Code != "packingmaterial")
                    {
                        continue;
                    }

                    var replenishment = list.FirstOrDefault(r => r.Product.Id == packagingLine.Product.Id);
                    if (replenishment == null)
                    {
                        replenishment = new ProductionReplenishmentModel
                        {
                            IsRequired = true,
                            Product = packagingLine.Product,
                            Quantity = 0,
                            Stock = 0
                        };

                        foreach (var stockLevel in productIdToStockLevel.TryGetValue(replenishment.Product.Id!.Value, out var productStockLevels) ? productStockLevels : new List<StockLevel>())
                        {
                            replenishment.Stock += stockLevel.Available;

                            var rLine = new ProductionReplenishmentLineModel
                            {
                                Parent = replenishment,
                                StockLevel = stockLevel,
                            };

                            replenishment.Lines.Add(rLine);
                        }

                        list.Add(replenishment);
                    }

                    replenishment!.Quantity += packagingLine.Quantity * productionRunProduct.PlannedQuantity;
                }
            }
        }

        // Optional extras are added only for a whole-run calculation, so a single product's list
        // holds just its own required items.
        if (productionRunProductId == null)
        {
            // add all other packing materials
            var listedProductIds = new HashSet<Guid>(list.Select(p => p.Product.Id!.Value));

            // The id set is built once after all required entries, so extras never duplicate them.
            // Extras follow the dictionary's enumeration order.
            foreach (var entry in productIdToStockLevel)
            {
                var productId = entry.Key;
                var productStockLevels = entry.Value;

                if (listedProductIds.Contains(productId))
                {
                    continue;
                }

                // we have a new one
                if (productStockLevels.Count == 0)
                {
                    continue;
                }

                // The product comes from the first stock row's navigation property, and the
                // null-forgiving operator assumes it is loaded.
                var product = productStockLevels.First().Product!;

                // IsRequired false and Quantity 0 mark stock that is merely present at the
                // location. These entries use the same Stock sum and line layout as required
                // entries.
                var replenishment = new ProductionReplenishmentModel
                {
                    IsRequired = false,
                    Product = product,
                    Quantity = 0,
                    Stock = productStockLevels.Sum(p => p.Available)
                };

                foreach (var sl in productStockLevels)
                {
                    replenishment.Lines.Add(new ProductionReplenishmentLineModel
                    {
                        Parent = replenishment,
                        StockLevel = sl
                    });
                }

                list.Add(replenishment);
            }
        }

        return list;
    }

    /// <summary>
    /// Runs the full calculation again with the same arguments and is true only when every entry
    /// reports IsOK. An empty list yields true, and any exception from the calculation propagates.
    /// </summary>
    public async Task<bool> AreAllReplenishmentsOkAsync(ProductionRunModel productionRunModel, Guid? productionRunProductId = null, bool includeNextPackaging = false)
    {
        var replenishments = await CalculateReplenishmentsAsync(productionRunModel, productionRunProductId, includeNextPackaging);

        return replenishments.All(p => p.IsOK);
    }
}
