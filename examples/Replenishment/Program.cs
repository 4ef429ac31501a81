// Works out what one production run needs against the stock at its origin location, with the
// three data services kept in memory here; a real caller hands in its own database-backed ones.
using Shared.Common.Models;
using Shared.Common.Services;
using Shared.Data.Common;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.Interfaces;

// The product type service below gets exactly these two types and returns that list as it is.
var finishedGoods = new ProductType { Id = Guid.NewGuid(), Code = "finishedgoods" };
var packingMaterial = new ProductType { Id = Guid.NewGuid(), Code = "packingmaterial" };
// No EggProductionSystem entity is built. The eggs product and the run's supply share this Guid,
// so filtering products on it returns only the eggs.
var freeRange = Guid.NewGuid();
// Its Id keys the stock dictionary, and the same location is the run's OriginLocation, so a stock
// look-up by the origin's id returns that location's list.
var packingCenter = new Location { Id = Guid.NewGuid() };

// ProductTypeId is set beside ProductType because the in-memory filter reads only the id. Grade A
// is given only when a production system is given, so packing materials carry neither id and pass
// only filters that leave EggGradeId and EggProductionSystemId null.
Product NewProduct(string name, ProductType type, Guid? eggProductionSystemId = null) => new()
{
    Id = Guid.NewGuid(), Name = name, ProductType = type, ProductTypeId = type.Id,
    EggGradeId = eggProductionSystemId == null ? null : EggGrade.AId, EggProductionSystemId = eggProductionSystemId
};

var eggs = NewProduct("Free range eggs, grade A", finishedGoods, freeRange);
var box = NewProduct("Egg box 6", packingMaterial);
var tray = NewProduct("Tray 30", packingMaterial);
var label = NewProduct("Box label", packingMaterial);
var tape = NewProduct("Tape", packingMaterial);
// The product the run packs is built inside the run and is not added here, so the product service
// never returns it.
var products = new List<Product> { eggs, box, tray, label, tape };

// The grader maps track group 1 to lanes 1 and 2, and group 2 to lanes 3 and 4. The one run
// product packs on lanes 1,2 and the one supply feeds zones 1,2.
var run = new ProductionRun
{
    OriginLocation = packingCenter,
    EggGrader = new EggGrader { Name = "Grader 1", NumTracks = 4, TrackGroupLaneMappings = new() { [1] = [1, 2], [2] = [3, 4] } },
    ProductionRunProducts =
    [
        new()
        {
            // Against a PlannedQuantity of 1200, the BOM lists one box and one label per unit, and
            // the packaging lists 0.2 of a tray.
            Id = Guid.NewGuid(), LanesStr = "1,2", PlannedQuantity = 1200, ProductionState = new() { Code = "SORTING" },
            Product = NewProduct("Free range eggs M x6", finishedGoods),
            BOM = new() { Lines = [new() { Product = box, ProductQuantity = 1 }, new() { Product = label, ProductQuantity = 1 }] },
            ProductPackaging = new() { ProductPackagingLines = [new() { Product = tray, Quantity = 0.2m }] }
        }
    ],
    ProductionRunSupplies = [new() { ZonesStr = "1,2", InfeedTypeCode = InfeedTypeCode.Infeed, EggProductionSystemId = freeRange }]
};

// The label has no stock line at the packing center. Tape is stocked, but neither the BOM nor the
// packaging uses it.
var stock = new Dictionary<Guid, List<StockLevel>>
{
    [packingCenter.Id!.Value] =
    [
        new() { ProductId = eggs.Id, Product = eggs, Available = 3600 },
        new() { ProductId = box.Id, Product = box, Available = 1500 },
        new() { ProductId = tray.Id, Product = tray, Available = 100 },
        new() { ProductId = tape.Id, Product = tape, Available = 12 }
    ]
};

// Each fake is created once here, and both calls below share it.
var service = new ProductionReplenishmentService(new InMemoryInventoryService(stock),
    new InMemoryProductService(products), new InMemoryProductTypeService([finishedGoods, packingMaterial]));
// The model keeps a reference to the run entity, and both service calls below take this same
// instance.
var model = new ProductionRunModel(run);

foreach (var r in await service.CalculateReplenishmentsAsync(model))
{
    // The format "0.##" prints at most two decimals and drops trailing zeros, so 0.2 shows as 0.2
    // and 1200 as 1200. A name longer than 26 characters pushes the later columns to the right.
    Console.WriteLine($"{r.Name,-26} quantity {r.Quantity,7:0.##}  stock {r.Stock,7:0.##}  {(r.IsRequired ? "required" : "not required"),-12}  {(r.IsOK ? "OK" : "SHORT")}");
}

Console.WriteLine(await service.AreAllReplenishmentsOkAsync(model) ? "Go: everything is in stock." : "No go: some items are short.");

/// <summary>
/// A null LocationId merges the lists of all locations, and an unknown id gives a new empty list. A
/// known id returns the stored list itself, so changing that list changes this fake's data.
/// </summary>
class InMemoryInventoryService(Dictionary<Guid, List<StockLevel>> stockByLocation) : IInventoryService
{
    public Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter) => Task.FromResult(filter.LocationId == null
        ? stockByLocation.Values.SelectMany(s => s).ToList()
        : stockByLocation.GetValueOrDefault(filter.LocationId.Value, []));
}

/// <summary>
/// Returns the same list instance on every call.
/// </summary>
class InMemoryProductTypeService(List<ProductType> productTypes) : IProductTypeService
{
    public Task<List<ProductType>> GetAllAsync() => Task.FromResult(productTypes);
}

class InMemoryProductService(List<Product> products) : IProductService
{
    /// <summary>
    /// A null filter, or a null member of it, adds no condition, and includes are ignored. A
    /// non-null but empty ProductTypeIds matches nothing, and a product without a ProductTypeId
    /// never passes a type filter. For example, ProductTypeIds holding only packingMaterial's id
    /// gives box, tray, label and tape.
    /// </summary>
    public Task<List<Product>> GetAllAsync(ProductFilter? filter = null, string[]? includes = null) => Task.FromResult(products
        .Where(p => filter?.ProductTypeIds == null || (p.ProductTypeId.HasValue && filter.ProductTypeIds.Contains(p.ProductTypeId.Value)))
        .Where(p => filter?.EggGradeId == null || p.EggGradeId == filter.EggGradeId)
        .Where(p => filter?.EggProductionSystemId == null || p.EggProductionSystemId == filter.EggProductionSystemId)
        .ToList());

    /// <summary>
    /// Every member from here on throws NotSupportedException; only GetAllAsync is backed by the
    /// list.
    /// </summary>
    public Task<Product> FindByIdAsync(Guid id, string[]? includes = null) => throw new NotSupportedException();
    public Task<List<Product>> GetUpdatedSinceAsync(DateTime dateTime, string[]? includes = null, bool includeDeleted = false) => throw new NotSupportedException();
    public Task<Product> FindByReferenceAsync(string reference, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> FindByBarcodeAsync(string barcode, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> FindBySupplierReferenceAsync(Guid supplierId, string reference, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> FindBySupplierGTINAsync(Guid supplierId, string gtin, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> FindByPackagingGTINAsync(string gtin, string[]? includes = null) => throw new NotSupportedException();
    public Task<List<Product>> GetOfTypeAsync(Guid productTypeId, string[]? includes = null) => throw new NotSupportedException();
    public Task<PaginatedResult<Product>> GetPaginatedAsync(int pageNumber, int pageSize, string? search = null, ProductFilter? filter = null, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> GetFirstAsync(List<OrderCriterion<Product>>? orderCriteria = null, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> GetLastAsync(List<OrderCriterion<Product>>? orderCriteria = null, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> GetNextAsync(Guid currentId, List<OrderCriterion<Product>>? orderCriteria = null, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> GetPreviousAsync(Guid currentId, List<OrderCriterion<Product>>? orderCriteria = null, string[]? includes = null) => throw new NotSupportedException();
    public Task<Product> AddAsync(Product product) => throw new NotSupportedException();
    public Task<Product> UpdateAsync(Product product) => throw new NotSupportedException();
    public Task<Product> SaveAsync(Product product) => throw new NotSupportedException();
    public Task<(int added, int updated)> SaveManyAsync(List<Product> product) => throw new NotSupportedException();
    public Task<bool> DeleteAsync(Product product) => throw new NotSupportedException();
}
