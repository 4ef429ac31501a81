/*
 * Checks that ProductModel's three UOM lists are rebuilt from the base UOM plus the ProductUom
 * rows, following each row's UseInPurchase and UseInSales flags as rows and flags change.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class ProductModelTests
{
    [Fact]
    public void UomListsFollowTheBaseUomAndTheUnitRows()
    {
        UOM piece = new(), box = new(), tray = new();
        var entity = new Product { UOM = piece, ProductUoms = [new() { UOM = box, UseInPurchase = true }] };
        var model = new ProductModel(entity);
        void AssertLists(UOM[] all, UOM[] purchase, UOM[] sales)
        {
            Assert.Equal(all, model.AvailableUoms);
            Assert.Equal(purchase, model.AvailablePurchaseUoms);
            Assert.Equal(sales, model.AvailableSalesUoms);
        }

        // The base UOM piece is in all three lists; box is in the purchase list only, because only
        // UseInPurchase is set.
        AssertLists([piece, box], [piece, box], [piece]);

        var row = new ProductUomModel(new ProductUom { UOM = tray, UseInSales = true });
        model.ProductUoms.Add(row);
        AssertLists([piece, box, tray], [piece, box], [piece, tray]);
        Assert.Equal(2, entity.ProductUoms!.Count);

        // Flag edits on existing row models take effect at once. After these two edits, box leaves
        // the purchase list and tray leaves the sales list, while both stay in the full list.
        row.UseInSales = false;
        model.ProductUoms[0].UseInPurchase = false;
        AssertLists([piece, box, tray], [piece], [piece]);
        row.UseInSales = true;
        AssertLists([piece, box, tray], [piece], [piece, tray]);

        // Removing the row drops tray from every list and removes it from the entity too.
        model.ProductUoms.Remove(row);
        AssertLists([piece, box], [piece], [piece]);
        Assert.Single(entity.ProductUoms);
    }
}
