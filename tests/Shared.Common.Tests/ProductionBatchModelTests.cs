/*
 * Checks ProductionBatchModel in three ways. Links to the same run product share one model. The
 * awaiting-confirmation flags follow the three confirmation setters and the supply-batch links.
 * Dates written through the model keep only their date part.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class ProductionBatchModelTests
{
    [Fact]
    public void LinksToOneRunProductShareOneModel()
    {
        var runProduct = new ProductionRunProduct { Id = Guid.NewGuid() };
        var model = new ProductionBatchModel(new ProductionBatch
        {
            ProductionRunProductBatches = [new() { ProductionRunProduct = runProduct }, new() { ProductionRunProduct = runProduct }, new()]
        });

        var links = model.ProductionRunProductBatches;
        // Both links refer to one ProductionRunProduct entity, so the model builds one
        // ProductionRunProductModel for it and hands the same instance to both links.
        Assert.Same(links[0].ProductionRunProduct, links[1].ProductionRunProduct);
        Assert.Same(runProduct, links[0].ProductionRunProduct!.GetEntity());
        // A link with no run product keeps a null model but still points back at the owning batch
        // model.
        Assert.Null(links[2].ProductionRunProduct);
        Assert.Same(model, links[2].ProductionBatch);
    }

    [Fact]
    public void ConfirmationFlagsFollowTheConfirmationsAndTheLinks()
    {
        var entity = new ProductionBatch { ProductionRunProductBatches = [new() { IsConfirmed = true }, new() { IsConfirmed = false }] };
        var model = new ProductionBatchModel(entity);
        var changes = new List<string?>();
        model.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        // Both flags start true: the finished goods and byproducts have not been confirmed yet.
        Assert.True(model.IsAwaitingFinishedProductsConfirmation);
        Assert.True(model.IsAwaitingByproductConfirmation);
        model.FinishedGoodsConfirmed = true;
        Assert.False(model.IsAwaitingFinishedProductsConfirmation);
        Assert.True(model.IsAwaitingByproductConfirmation);
        model.ByproductsConfirmed = true;
        Assert.False(model.IsAwaitingByproductConfirmation);

        var supplyLink = new ProductionRunSupplyBatch();
        // Adding a supply-batch link makes byproduct confirmation pending again even though
        // ByproductsConfirmed is already true. From here on WasteConfirmed must also be set before
        // the flag clears.
        model.ProductionRunSupplyBatches.Add(new ProductionRunSupplyBatchModel(supplyLink, null, model));
        Assert.True(model.IsAwaitingByproductConfirmation);
        model.WasteConfirmed = true;
        Assert.False(model.IsAwaitingByproductConfirmation);

        // This is false while the second product-batch link and the new supply link are both
        // unconfirmed.
        Assert.False(model.AreAllSupplyBatchesConfirmed);
        model.ProductionRunProductBatches.RemoveAt(1);
        // IsConfirmed is set on the entity, not through the model, yet the next check sees it, so
        // the flag is computed from the entities when read.
        supplyLink.IsConfirmed = true;
        Assert.True(model.AreAllSupplyBatchesConfirmed);
        Assert.Same(supplyLink, Assert.Single(entity.ProductionRunSupplyBatches!));
        Assert.Single(entity.ProductionRunProductBatches);
        // The whole sequence must raise exactly two AreAllSupplyBatchesConfirmed notices.
        Assert.Equal(2, changes.Count(c => c == nameof(ProductionBatchModel.AreAllSupplyBatchesConfirmed)));
    }

    [Fact]
    public void ProductionAndBestBeforeDatesKeepTheDateOnly()
    {
        var entity = new ProductionBatch();
        var model = new ProductionBatchModel(entity);

        // The time of day is cut off on the way to the entity; for example, 15:30 on the
        // production date is stored as midnight of that day.
        model.ProductionDate = new DateTime(2026, 3, 4, 15, 30, 0);
        model.BestBeforeDate = new DateTime(2026, 4, 1, 8, 0, 0);

        Assert.Equal(new DateTime(2026, 3, 4), entity.ProductionDate);
        Assert.Equal(new DateTime(2026, 4, 1), entity.BestBeforeDate);
    }
}
