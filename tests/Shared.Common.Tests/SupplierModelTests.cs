/*
 * Checks that supplier product types and laying houses added or removed through SupplierModel
 * reach the Supplier entity.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class SupplierModelTests
{
    [Fact]
    public void ProductTypesAndLayingHousesReachTheEntity()
    {
        var entity = new Supplier();
        var model = new SupplierModel(entity);
        var productType = new SupplierProductType();
        var house = new SupplierLayingHouse();

        // SupplierProductTypes takes entity rows directly, while SupplierLayingHouses takes
        // SupplierLayingHouseModel wrappers; both write through to the entity's lists.
        model.SupplierProductTypes.Add(productType);
        model.SupplierLayingHouses.Add(new SupplierLayingHouseModel(house));
        Assert.Same(productType, Assert.Single(entity.SupplierProductTypes!));
        Assert.Same(house, Assert.Single(entity.SupplierLayingHouses!));

        model.SupplierProductTypes.Remove(productType);
        model.SupplierLayingHouses.RemoveAt(0);
        Assert.Empty(entity.SupplierProductTypes!);
        Assert.Empty(entity.SupplierLayingHouses!);
    }
}
