/*
 * Collects Return objects under the XML type name OrderReturns, and this AddRange overload
 * converts each service OrderReturn through Return's implicit operator as it adds it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("OrderReturns")]
    public class ReturnList : List<Return>
    {
        public void AddRange(IEnumerable<SL.OrderReturn> orderReturns)
        {
            foreach (var orderReturn in orderReturns)
            {
                this.Add(orderReturn);
            }
        }
    }
}
