/*
 * Converts between an array of service ItemBayStockLevel records and a BayStockLevelList. Both
 * directions loop over the elements and rely on BayStockLevel's implicit operators to convert each
 * one. Null and empty input give an empty result instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the XML type name ItemBayStockLevels. Because the class derives from List,
    /// XmlSerializer treats it as a collection of BayStockLevel items.
    /// </summary>
    [XmlType("ItemBayStockLevels")]
    public class BayStockLevelList : List<Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel>
    {
        /// <summary>
        /// A null or empty array yields an empty list, never null. Each element goes through
        /// BayStockLevel's inbound conversion, so a null element throws there. Element order is
        /// kept.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevelList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel[] itemBays)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevelList bayList = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevelList();

            if (itemBays != null && itemBays.Count() > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel itemBay in itemBays)
                {
                    bayList.Add(itemBay);
                }
            }

            return bayList;
        }

        /// <summary>
        /// A null or empty list yields an array of length zero, not null. Otherwise each item is
        /// converted in order by BayStockLevel's outbound operator.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel[](Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevelList bays)
        {
            List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel> bayList = new List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ItemBayStockLevel>();

            if (bays != null && bays.Count > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.Objects.Products.BayStockLevel itemBay in bays)
                {
                    bayList.Add(itemBay);
                }
            }

            // The list is gathered first because the final length is only fixed after the loop.
            return bayList.ToArray();
        }
    }
}
