/*
 * STOCK_LEVEL record: product reference plus an optional quantity.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    [XmlType("STOCK_LEVEL")]
    public class StockLevel : BaseVisualsoftObject
    {
        public string PRODUCT_REFERENCE { get; set; }
        public int? QUANTITY { get; set; }
    }
}
