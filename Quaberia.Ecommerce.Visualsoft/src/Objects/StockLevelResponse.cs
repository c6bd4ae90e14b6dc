/*
 * Typed as STOCK for XML serialization. Each stock level is nullable, so an absent element leaves
 * null instead of zero.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    [XmlType("STOCK")]
    public class StockLevelResponse
    {
        public int? STOCK_LEVEL { get; set; }

        public int? OLD_STOCK_LEVEL { get; set; }

        public int? NEW_STOCK_LEVEL { get; set; }

        public string LAST_MODIFIED { get; set; }

        public string REFERENCE { get; set; }
    }
}
