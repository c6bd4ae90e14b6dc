namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Finds Order ids with a search by customerRef.
    /// </summary>
    public class OrderLookupHelper : BaseSearchLookupHelper<Order>
    {
        public OrderLookupHelper(BrightpearlApiClient client) : base(client) { }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.order;
        }

        protected override string GetResource()
        {
            return "order";
        }

        protected override string GetIdField()
        {
            return "orderId";
        }

        protected override List<SearchParameter> GetSearchParameters(Order record)
        {
            var parameters = new List<SearchParameter>();

            if (record.reference != null)
            {
                parameters.Add(new SearchParameter("customerRef", record.reference));
            }

            return parameters;
        }
    }
}
