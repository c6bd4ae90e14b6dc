/*
 * Holds one invoice comment and maps entity_id to the string unique_id through the conversion
 * helpers. Its created_at is a plain string, unlike the DateTime? timestamps on Invoice, so no
 * date parsing happens for it.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class SalesDataInvoiceComment : CustomObject, IUniqueIdObject
    {
        public string comment { get; set; }
        public string created_at { get; set; }
        public int? entity_id { get; set; }
        public int? is_customer_notified { get; set; }
        public int? is_visible_on_front { get; set; }
        public int? parent_id { get; set; }
        public string unique_id
        {
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }
    }
}
