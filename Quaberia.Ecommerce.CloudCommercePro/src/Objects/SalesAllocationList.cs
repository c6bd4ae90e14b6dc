/*
 * Holds allocations under the XML type name SalesAllocations. The implicit operator converts a
 * service array element by element and returns an empty list for a null or empty array. A null
 * element becomes an allocation with default values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("SalesAllocations")]
    public class SalesAllocationList : List<SalesAllocation>
    {
        public static implicit operator SalesAllocationList(SL.SalesAllocation[] apiAllocations)
        {
            var o = new SalesAllocationList();
            if(apiAllocations != null && apiAllocations.Count() > 0)
            {
                foreach(var allocation in apiAllocations)
                {
                    o.Add(allocation);
                }
            }
            return o;
        }
    }
}
