/*
 * Supplier record with contact and address fields. PostalCode is the only non-nullable string and
 * defaults to empty, so a new supplier holds an empty string there and null in the other strings.
 * Its lists hold the supplier's laying houses and product types.
 */
namespace Shared.Data.Entities;

public class Supplier : BaseEntity
{
    public string? Code { get; set; }
    public string? VatNumber { get; set; }
    public string? Name { get; set; }
    public string? Address { get; set; }
    public string? Address2 { get; set; }
    public string? City { get; set; }
    public string PostalCode { get; set; } = string.Empty;
    public string? Phone { get; set; }
    public string? Mobile { get; set; }
    public string? Email { get; set; }
    public string? CAE { get; set; }
    public bool Active { get; set; }
    public List<SupplierLayingHouse>? SupplierLayingHouses { get; set; }
    public List<SupplierProductType>? SupplierProductTypes { get; set; }
}
