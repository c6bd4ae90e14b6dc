/*
 * Converts warehouse bay lists in both directions between the product service's WarehouseBay array
 * and the local BayList. Elements are added one at a time through the element conversion between
 * WarehouseBay and Bay. A null or empty source gives an empty result, never null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products {

    [System.Xml.Serialization.XmlType("WarehouseBays")]
    public class BayList : List<Bay> {
        public static implicit operator BayList(CloudCommerceProApiProductService.WarehouseBay[] warehouseBays) {
            var bays = new BayList();
            if (warehouseBays != null && warehouseBays.Count() > 0) {
                foreach (CloudCommerceProApiProductService.WarehouseBay wb in warehouseBays) {
                    bays.Add(wb);
                }
            }
            return bays;
        }
        public static implicit operator CloudCommerceProApiProductService.WarehouseBay[] (BayList bays) {
            var warehouseBays = new List<CloudCommerceProApiProductService.WarehouseBay>();
            if (bays != null && bays.Count > 0) {
                foreach (Bay b in bays) {
                    warehouseBays.Add(b);
                }
            }
            return warehouseBays.ToArray();
        }
    }
}
