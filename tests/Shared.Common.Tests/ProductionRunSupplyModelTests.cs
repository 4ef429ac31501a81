/*
 * Checks that ProductionRunSupplyModel splits ZonesStr into distinct zone strings in ordinal
 * order, that zone edits rewrite ZonesStr, and that batch links added or removed through the model
 * reach the entity.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class ProductionRunSupplyModelTests
{
    [Fact]
    public void ZonesAreSplitInOrdinalOrderAndEditsRewriteZonesStr()
    {
        var entity = new ProductionRunSupply { ZonesStr = "10,2,,2" };
        var model = new ProductionRunSupplyModel(entity);

        // "10,2,,2" drops the empty entry and the repeated 2. The zones stay strings, so ordinal
        // order puts "10" before "2".
        Assert.Equal(new[] { "10", "2" }, model.Zones);

        model.Zones.Remove("10");
        // Removing a zone rewrites the entity's ZonesStr right away.
        Assert.Equal("2", entity.ZonesStr);
    }

    [Fact]
    public void BatchLinksReachTheEntity()
    {
        var entity = new ProductionRunSupply { ZonesStr = "1" };
        var model = new ProductionRunSupplyModel(entity);
        var link = new ProductionRunSupplyBatch();

        model.ProductionRunSupplyBatches.Add(new ProductionRunSupplyBatchModel(link, model, null));
        Assert.Same(link, Assert.Single(entity.ProductionRunSupplyBatches!));

        model.ProductionRunSupplyBatches.RemoveAt(0);
        Assert.Empty(entity.ProductionRunSupplyBatches!);
    }
}
