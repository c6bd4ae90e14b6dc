/*
 * Posts each order element under the input file's orders root to the orders endpoint, one request
 * per order, with no wrapper added around it.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ImportOrders, "Workflow")]
    [HelpLink(Consts.HelpLinks.ImportOrders)]
    public class ImportOrders : ProSKUBaseImport
    {
        public ImportOrders() : base(Consts.Endpoints.Orders)
        {
            this.Name = Consts.Tasks.ImportOrders;
        }

        protected override string GetEndpoint()
        {
            return Consts.Endpoints.Orders;
        }

        protected override string GetXPath()
        {
            return "orders/order";
        }
    }
}
