using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    /// <summary>
    /// Stock record for a product or variant; parent_id and parent_sku refer to the owning product.
    /// </summary>
    [Serializable]
    [XmlType("inventory")]
    public class Inventory : BaseFilterableBigCommerceObject
    {
        public int? parent_id { get; set; } // writable via API v2, but not v3
        public string sku { get; set; }
        public string parent_sku { get; set; } // writable via API v2, but not v3
        public int? inventory_level { get; set; }
        public int? inventory_warning_level { get; set; }
        public string inventory_tracking { get; set; }
    }
}
