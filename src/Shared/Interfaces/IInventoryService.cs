using Shared.Data.Filters;
using Shared.Data.Models;

namespace Shared.Interfaces;

public interface IInventoryService
{
    /// <summary>
    /// Returns the stock levels that match the filter.
    /// </summary>
    Task<List<StockLevel>> GetStockLevelsAsync(InventoryFilter filter);
}
