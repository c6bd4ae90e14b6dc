/*
 * Holds a Magento tax class: its integer id, name and type, plus extension attributes typed as
 * SalesDataOrderExtension.
 */
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    public class TaxClass : CustomObject
    {
        public int class_id { get; set; }
        public string class_name { get; set; }
        public string class_type { get; set; }
        public SalesDataOrderExtension extension_attributes { get; set; }
    }
}
