/*
 * A tier price for one sku, customer group and quantity, with a unique_id built from those values
 * when none is set.
 */
using System;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    // TierPrice -- auto-generated
    // Documentation at http://host/rest/default/schema
    [Serializable()]
    public class TierPrice : BaseMagentoObject, IUniqueIdObject
    {
        public string sku { get; set; }
        public int? customer_group_id { get; set; }
        public string customer_group_name { get; set; }
        public double? qty { get; set; }
        public double? value { get; set; }

        public string unique_id
        {
            get
            {
                // Built once on first read: for example, group Retail, sku A1 and qty 5 give
                // Retail-A1-5. Later changes to those fields keep the old id, while setting it to
                // null or empty rebuilds it on the next read.
                if (string.IsNullOrEmpty(_unique_id))
                    _unique_id = string.Format("{0}-{1}-{2}", customer_group_name, sku, qty);
                return _unique_id;
            }
            set
            {
                _unique_id = value;
            }
        }

        #region Private Members

        private string _unique_id;

        #endregion Private Members
    }
}
