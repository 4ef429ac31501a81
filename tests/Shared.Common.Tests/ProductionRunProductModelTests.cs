/*
 * Checks ProductionRunProductModel in three ways. Zone and lane strings are parsed, sorted and
 * de-duplicated, and edits rewrite them. The state code decides CanStart, CanPause, CanFinish and
 * IsActive. Models built with one shared list reuse batch models and pick the batch with the
 * latest start.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class ProductionRunProductModelTests
{
    [Fact]
    public void ZonesAndLanesAreNormalisedAndEditsRewriteTheirStrings()
    {
        var entity = new ProductionRunProduct { ZonesStr = "3,1,3,x", LanesStr = "2,1,3" };
        var model = new ProductionRunProductModel(entity);
        var changes = new List<string?>();
        model.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        // "3,1,3,x" becomes [1,3]: the duplicate 3 and the non-number x are dropped, and loading
        // writes the cleaned strings back to the entity.
        Assert.Equal(new[] { 1, 3 }, model.Zones);
        Assert.Equal(("1,3", "1,2,3"), (entity.ZonesStr, entity.LanesStr));

        model.Lanes.Add(5);
        model.Zones.Remove(1);

        // Collection edits rewrite both strings. LanesStrGrouped collapses runs of consecutive
        // lanes, so 1, 2, 3 and 5 become "1-3,5".
        Assert.Equal(("3", "1,2,3,5", "1-3,5"), (entity.ZonesStr, entity.LanesStr, model.LanesStrGrouped));
        Assert.Contains(nameof(ProductionRunProductModel.LanesStrGrouped), changes);
    }

    [Theory]
    [InlineData("PLANNED", true, false, false, false)]
    [InlineData("paused", true, false, false, true)]
    [InlineData("SORTING", false, true, true, true)]
    [InlineData("TRANSITION", false, true, false, true)]
    [InlineData(null, false, false, false, false)]
    public void StateCodeGatesTheActions(string? code, bool canStart, bool canPause, bool canFinish, bool isActive)
    {
        var model = new ProductionRunProductModel(new ProductionRunProduct { ProductionState = code == null ? null : new() { Code = code } });

        Assert.Equal((canStart, canPause, canFinish, isActive), (model.CanStart, model.CanPause, model.CanFinish, model.IsActive));
    }

    [Fact]
    public void ProductsBuiltWithOneListShareBatchModelsAndPickTheLatestStartedBatch()
    {
        ProductionBatch early = new() { Id = Guid.NewGuid() }, late = new() { Id = Guid.NewGuid() };
        // Both models register their batch models in this list, so a batch already in it is reused
        // and not wrapped a second time.
        var shared = new List<ProductionBatchModel>();

        var first = new ProductionRunProductModel(new ProductionRunProduct
        {
            ProductionRunProductBatches = [new() { ProductionBatch = late, StartDate = new DateTime(2026, 5, 2) }, new() { ProductionBatch = early, StartDate = new DateTime(2026, 5, 1) }]
        }, shared);
        var second = new ProductionRunProductModel(new ProductionRunProduct { ProductionRunProductBatches = [new() { ProductionBatch = late }] }, shared);

        // late is chosen because its StartDate is later, even though early is not listed first.
        Assert.Same(late, first.CurrentProductionBatch!.GetEntity());
        Assert.Same(first.CurrentProductionBatch, second.CurrentProductionBatch);
        // Only two batch models exist, early and late, because the second product reused the one
        // for late.
        Assert.Equal(2, shared.Count);
    }
}
