/*
 * Drives ProductionReplenishmentService against NSubstitute stubs of the inventory, product and
 * product-type services. The run has three run products, two infeed supplies and a four-track
 * grader with two lane groups. A needed quantity is the planned quantity times each BOM line or
 * packaging line quantity, and lines for the same product are merged into one row. Egg products
 * are looked up per supply by production system and grade and listed with quantity 0. Stock is
 * summed per product from the origin location's stock rows. The tests cover the whole run, a
 * single run product, the go/no-go check and runs that cannot be mapped.
 */
using NSubstitute;
using Shared.Common.Models;
using Shared.Common.Services;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

namespace Shared.Common.Tests;

public class ProductionReplenishmentServiceTests
{
    private static readonly ProductType FinishedGoods = new() { Id = Guid.NewGuid(), Code = "finishedgoods" };
    private static readonly ProductType PackingMaterial = new() { Id = Guid.NewGuid(), Code = "packingmaterial" };
    private static readonly Guid FreeRange = Guid.NewGuid(), Barn = Guid.NewGuid(), Caged = Guid.NewGuid(), Organic = Guid.NewGuid();
    private static readonly Location Origin = new() { Id = Guid.NewGuid() };

    private readonly Product _eggFree = Eggs("Free range L", FreeRange), _eggBarn = Eggs("Barn L", Barn);
    private readonly Product _box = Material("Box 6"), _tray = Material("Tray"), _carton = Material("Carton"),
        _label = Material("Label"), _unused = Material("Spare label");
    private readonly IInventoryService _inventory = Substitute.For<IInventoryService>();
    private readonly IProductService _products = Substitute.For<IProductService>();
    private readonly IProductTypeService _productTypes = Substitute.For<IProductTypeService>();
    private readonly ProductionReplenishmentService _service;
    private readonly ProductionRunProduct _first, _second;
    private readonly ProductionRun _run;

    public ProductionReplenishmentServiceTests()
    {
        var catalogue = new List<Product> { _eggFree, _eggBarn, Eggs("Caged L", Caged), Eggs("Caged M", Caged), _box, _tray, _carton, _label, _unused };
        _productTypes.GetAllAsync().Returns(new List<ProductType> { PackingMaterial, FinishedGoods });
        // This stub filters the catalogue the way a real query would: by product type, egg grade
        // and production system. Packing materials have no grade or system, so an egg query never
        // returns them.
        _products.GetAllAsync(Arg.Any<ProductFilter>(), Arg.Any<string[]>()).Returns(ci =>
        {
            var f = ci.Arg<ProductFilter>();
            return catalogue.Where(p => f.ProductTypeIds!.Contains(p.ProductTypeId!.Value) && p.EggGradeId == f.EggGradeId
                && p.EggProductionSystemId == f.EggProductionSystemId).ToList();
        });
        // Stock answers only for the origin location. The two Box 6 rows add up to 250, and the
        // row with no product never shows up in any result.
        _inventory.GetStockLevelsAsync(Arg.Is<InventoryFilter>(f => f.LocationId == Origin.Id)).Returns(new List<StockLevel>
        {
            Stock(_eggFree, 500), Stock(_box, 150), Stock(_box, 100), Stock(_tray, 40), Stock(_label, 200), Stock(_unused, 70),
            new() { Available = 999 }
        });
        _service = new ProductionReplenishmentService(_inventory, _products, _productTypes);

        // Expected for _first: planned quantity 100 gives Box 6 100 × 1 = 100, Tray 100 × 0.5 = 50
        // and, as next packaging, Carton 100 × 0.1 = 10.
        _first = RunProduct("SORTING", "1,2", 100, new() { Line(_box, 1), Line(_eggFree, 6) }, Packaging(_tray, 0.5m), Packaging(_carton, 0.1m));
        // Expected for _second: planned quantity 200 gives Box 6 200 and Label 200.
        _second = RunProduct("PACKAGING", "3,4", 200, new() { Line(_box, 1) }, Packaging(_label, 1), null);
        _run = new ProductionRun
        {
            Id = Guid.NewGuid(),
            OriginLocation = Origin,
            EggGrader = new EggGrader { NumTracks = 4, TrackGroupLaneMappings = new() { [1] = new() { 1, 2 }, [2] = new() { 3, 4 } } },
            ProductionRunProducts = new()
            {
                _first, _second,
                RunProduct("PLANNED", "1", 1000, new() { Line(_unused, 1) }, Packaging(_unused, 1), null)
            },
            ProductionRunSupplies = new() { Supply("1", InfeedTypeCode.Infeed, FreeRange), Supply("3,4", InfeedTypeCode.Infeed, Barn) }
        };
    }

    [Fact]
    public async Task WholeRunListsEggsOnMappedTracksPackingMaterialsAndOtherStock()
    {
        var list = await _service.CalculateReplenishmentsAsync(new ProductionRunModel(_run));

        // Box 6 needs 100 + 200 = 300 against 150 + 100 = 250 in stock. The eggs have quantity 0
        // even though _first's BOM lists six of them. Spare label, with 70 in stock and no need,
        // comes last with IsRequired false.
        Assert.Equal(new[]
        {
            ("Free range L", 0m, 500m, true), ("Barn L", 0m, 0m, true), ("Box 6", 300m, 250m, true), ("Tray", 50m, 40m, true),
            ("Carton", 10m, 0m, true), ("Label", 200m, 200m, true), ("Spare label", 0m, 70m, false)
        }, list.Select(r => (r.Name, r.Quantity, r.Stock, r.IsRequired)));
        Assert.Equal(2, list.Single(r => r.Product == _box).Lines.Count);
        // This expects exactly one egg lookup for FreeRange: the finished-goods type id, grade A,
        // and the ProductType include.
        await _products.Received(1).GetAllAsync(Arg.Is<ProductFilter>(f => f.ProductTypeIds!.SequenceEqual(new[] { FinishedGoods.Id!.Value })
            && f.EggGradeId == EggGrade.AId && f.EggProductionSystemId == FreeRange), Arg.Is<string[]>(i => i.SequenceEqual(new[] { "ProductType" })));
    }

    [Fact]
    public async Task OneRunProductCountsOnlyItsLanesAndLinesAndItsNextPackagingWhenAsked()
    {
        var model = new ProductionRunModel(_run);

        var list = await _service.CalculateReplenishmentsAsync(model, _first.Id);
        var withNext = await _service.CalculateReplenishmentsAsync(model, _first.Id, includeNextPackaging: true);

        // Only _first's lanes 1 and 2 count, so Barn L from zones 3 and 4, Label, Carton and the
        // unneeded Spare label all drop out.
        Assert.Equal(new[] { ("Free range L", 0m), ("Box 6", 100m), ("Tray", 50m) }, list.Select(r => (r.Name, r.Quantity)));
        Assert.Equal(new[] { "Free range L", "Box 6", "Tray", "Carton" }, withNext.Select(r => r.Name));
        // An id that matches no run product in the run throws ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() => _service.CalculateReplenishmentsAsync(model, Guid.NewGuid()));
    }

    [Fact]
    public async Task GoOnlyWhenEveryEntryIsCovered()
    {
        var model = new ProductionRunModel(_run);

        // The whole run fails because Box 6, Tray and Carton each need more than the stock holds.
        Assert.False(await _service.AreAllReplenishmentsOkAsync(model));
        // _second alone passes: Box 6 needs 200 of 250, Label needs 200 of 200, and Barn L needs 0
        // of 0. Stock equal to the need counts as covered.
        Assert.True(await _service.AreAllReplenishmentsOkAsync(model, _second.Id));
    }

    [Fact]
    public async Task RunWithoutGraderOrMappingsFailsAndUnusableSuppliesAddNothing()
    {
        var grader = _run.EggGrader!;
        _run.EggGrader = null;
        await Assert.ThrowsAsync<ArgumentException>(() => _service.CalculateReplenishmentsAsync(new ProductionRunModel(_run)));
        _run.EggGrader = new EggGrader { NumTracks = 4 };
        // A grader without TrackGroupLaneMappings throws a plain Exception; Assert.ThrowsAsync
        // needs that exact type, not ArgumentException.
        await Assert.ThrowsAsync<Exception>(() => _service.CalculateReplenishmentsAsync(new ProductionRunModel(_run)));

        _run.EggGrader = grader;
        _run.ProductionRunProducts = null;
        _run.ProductionRunSupplies = new()
        {
            Supply("1", InfeedTypeCode.Input, FreeRange), Supply("2", InfeedTypeCode.Infeed, Caged), Supply("3", InfeedTypeCode.Infeed, Organic)
        };
        var list = await _service.CalculateReplenishmentsAsync(new ProductionRunModel(_run));

        // With no run products nothing is needed, so every row returned, egg or stock, is marked
        // not required.
        Assert.All(list, r => Assert.False(r.IsRequired));
        // The three supplies lead to exactly two product lookups in this test.
        Assert.Equal(2, _products.ReceivedCalls().Count());
    }

    /// <summary>
    /// Every egg product is grade A, finished goods, with the given production system, so it
    /// matches exactly the lookups the stub can answer.
    /// </summary>
    private static Product Eggs(string name, Guid system) => new()
    {
        Id = Guid.NewGuid(), Name = name, ProductTypeId = FinishedGoods.Id, ProductType = FinishedGoods, EggGradeId = EggGrade.AId, EggProductionSystemId = system
    };

    private static Product Material(string name) => new() { Id = Guid.NewGuid(), Name = name, ProductTypeId = PackingMaterial.Id, ProductType = PackingMaterial };

    private static StockLevel Stock(Product product, decimal available) => new() { ProductId = product.Id, Product = product, Available = available };

    private static BOMLine Line(Product product, decimal quantity) => new() { Product = product, ProductQuantity = quantity };

    private static ProductPackaging Packaging(Product product, decimal quantity) => new() { ProductPackagingLines = new() { new() { Product = product, Quantity = quantity } } };

    /// <summary>
    /// LanesStr and the state code are the only inputs that decide which lanes and states a run
    /// product covers here; Product is left empty.
    /// </summary>
    private static ProductionRunProduct RunProduct(string state, string lanes, decimal planned, List<BOMLine> bom, ProductPackaging packaging, ProductPackaging? next) => new()
    {
        Id = Guid.NewGuid(), ProductionState = new() { Code = state }, LanesStr = lanes, PlannedQuantity = planned, Product = new(),
        BOM = new() { Lines = bom }, ProductPackaging = packaging, NextProductPackaging = next
    };

    private static ProductionRunSupply Supply(string zones, InfeedTypeCode infeed, Guid system) => new()
    {
        ZonesStr = zones, InfeedTypeCode = infeed, EggProductionSystemId = system
    };
}
