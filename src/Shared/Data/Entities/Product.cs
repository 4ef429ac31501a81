/*
 * Product record whose ProductTypeId, EggGradeId and EggProductionSystemId are kept as plain ids
 * beside the ProductType navigation, and the in-memory product service filters on these ids alone.
 * Its lists tie the product to its BOMs, packagings, suppliers, extra units, handling unit types
 * and pack specs.
 */
namespace Shared.Data.Entities;

/// <summary>
/// An item that is stocked, bought, sold or packed: eggs, packing materials and finished goods.
/// </summary>
public class Product : BaseEntity
{
    public string? Reference { get; set; }
    public string? Name { get; set; }
    public string? GTIN { get; set; }
    public string? AltReference { get; set; }
    public Guid? ProductTypeId { get; set; }
    public Guid? EggGradeId { get; set; }
    public Guid? EggProductionSystemId { get; set; }
    public ProductType? ProductType { get; set; }
    public UOM? UOM { get; set; }
    public List<BOM>? BOMs { get; set; }
    public List<ProductSupplier>? ProductSuppliers { get; set; }
    public List<ProductUom>? ProductUoms { get; set; }
    public List<ProductHandlingUnitTypeMapping>? ProductHandlingUnitTypeMappings { get; set; }
    public List<ProductPackaging>? ProductPackagings { get; set; }
    public List<PackSpecProduct>? PackSpecProducts { get; set; }
}
