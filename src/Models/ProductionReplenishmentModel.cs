/*
 * Holds replenishment figures for one product, comparing its required quantity with its stock.
 * Each line reads its name and quantity from one stock level.
 */
using System;
using System.Collections.Generic;
using Shared.Data.Entities;
using Shared.Data.Models;

namespace Shared.Common.Models
{
    public class ProductionReplenishmentModel
    {
        public required Product Product { get; set; }
        public List<ProductionReplenishmentLineModel> Lines = new();
        public HashSet<Guid> ProductionRunProductIds = new();
        public required decimal Quantity { get; set; }
        public required decimal Stock { get; set; }
        public required bool IsRequired { get; set; }
        /// <summary>
        /// Stock equal to Quantity counts as OK: stock 5 against quantity 5 gives true.
        /// </summary>
        public bool IsOK => Stock >= Quantity;
        public string Name => Product.Name;
    }

    public class ProductionReplenishmentLineModel
    {
        public required ProductionReplenishmentModel Parent { get; set; }
        /// <summary>
        /// Has no initializer, so it must be set before Name or Quantity is read.
        /// </summary>
        public StockLevel StockLevel
        {
            get;
            set;
        }
        public string Name => StockLevel.ProductionRunProduct.Product.Name;
        public decimal Quantity => StockLevel.Quantity;
    }
}
