/*
 * Maps order states to the "order_states" resource with Name as reference. OrderFactory looks
 * states up by name through it, and Update throws, so states cannot be changed through this class.
 */
using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class OrderStateFactory: RestSharpFactory<OrderState>
    {
        public OrderStateFactory(Site site): base(site) { }

        public override string Reference()
        {
            return "Name";
        }
        
        public override string Resource()
        {
            return "order_states";
        }

        protected override OrderState Update(OrderState record, OrderState presta)
        {
            throw new NotImplementedException();
        }
    }
}
