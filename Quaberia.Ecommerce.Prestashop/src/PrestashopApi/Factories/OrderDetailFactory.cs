/*
 * Maps order detail lines to the "order_details" resource with root element "order_detail". Only
 * fetching by id is supported; Reference and Update throw NotImplementedException, and
 * OrderFactory uses it to load the detail of each order row.
 */
using System;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class OrderDetailFactory : RestSharpFactory<OrderDetail>
    {
        public OrderDetailFactory(Site site) : base(site)
        { }

        public override string Reference()
        {
            throw new NotImplementedException();
        }

        public override string Resource()
        {
            return "order_details";
        }

        public override string RootElement()
        {
            return "order_detail";
        }

        protected override OrderDetail Update(OrderDetail record, OrderDetail presta)
        {
            throw new NotImplementedException();
        }
    }
}
