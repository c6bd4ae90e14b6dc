/*
 * Holds an order's currency and its line items. The constructor creates an empty currency and an
 * empty list, whose entries serialize as order_row elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations
{
    public class AssociationsOrder
    {
        public AssociationsOrder()
        {

            this.currency = new Currency();
            this.order_rows = new List<Item>();
        }

        public Currency currency { get; set; }
        [XmlArrayItem("order_row")]
        public List<Item> order_rows { get; set; }
    }
}
