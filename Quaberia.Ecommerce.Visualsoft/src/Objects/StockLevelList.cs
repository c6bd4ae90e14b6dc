/*
 * Exposes STOCK_LEVELS through IVisualsoftList; Records gets and sets the same list.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.Visualsoft.Interfaces;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    public class StockLevelList : IVisualsoftList<StockLevel>
    {
        public List<StockLevel> STOCK_LEVELS { get; set; }
        public List<StockLevel> Records { get => STOCK_LEVELS; set => STOCK_LEVELS = value; }
    }
}
