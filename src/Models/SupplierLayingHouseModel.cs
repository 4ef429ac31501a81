/*
 * Wraps a supplier laying house entity; New and SyncCollection create it through its constructor.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class SupplierLayingHouseModel : BaseEntityModel<SupplierLayingHouse, SupplierLayingHouseModel>, IFactory<SupplierLayingHouse, SupplierLayingHouseModel>
{
    public SupplierLayingHouseModel(SupplierLayingHouse supplierLayingHouse) : base(supplierLayingHouse)
    {
    }
}
