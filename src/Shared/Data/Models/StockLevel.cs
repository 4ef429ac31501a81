using Shared.Data.Entities;

namespace Shared.Data.Models;

/// <summary>
/// Stock of one product at a location: Quantity on hand, of which Available is free to use.
/// </summary>
public class StockLevel
{
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public ProductionRunProduct? ProductionRunProduct { get; set; }
    public decimal Quantity { get; set; }
    public decimal Available { get; set; }
}
