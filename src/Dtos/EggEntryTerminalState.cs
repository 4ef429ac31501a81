/*
 * Carries the stock levels selected at an egg entry terminal.
 */
using Shared.Data.Models;

namespace Shared.Common.Dtos;

public class EggEntryTerminalState
{
    public List<StockLevel> SelectedStockLevels { get; set; } = new List<StockLevel>();
}
