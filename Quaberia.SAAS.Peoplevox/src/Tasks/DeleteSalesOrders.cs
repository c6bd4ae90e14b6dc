/*
 * Deletes sales orders in Peoplevox through the import pipeline of its base class, using the
 * sales_orders template and keying each record by its sales order number. Valid runs for each
 * record first: it needs a sales order number and a live lookup that finds the order. Import then
 * sends the base class's SaveRequest with its action set to 2.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    public class DeleteSalesOrders : PeoplevoxBaseImport<SalesOrder, SalesOrders>
    {
        public DeleteSalesOrders() : base("sales_orders")
        {
            Name = $"Delete Sales Orders";
        }

        protected override string GetInternalId(SalesOrder record)
        {
            return record.SalesOrderNumber;
        }

        protected override string HelpLink()
        {
            return "peoplevox/import-sales-orders.html";
        }

        protected override IntegrationResponse Import(List<SalesOrder> records, string identifier)
        {
            // The action is set on every call, so the shared SaveRequest goes out with this value
            // whatever it held before.
            SaveRequest.Action = 2;
            return PeoplevoxConnection.Client.SaveData(PeoplevoxConnection.Credentials, SaveRequest, identifier);
        }

        protected override bool Valid(SalesOrder record, out List<string> errors)
        {
            var ok = true;

            errors = new List<string>();

            // Check SalesOrderNumber has been provided.
            if (string.IsNullOrEmpty(record.SalesOrderNumber))
            {
                errors.Add($"'SalesOrderNumber' is a required field on {this.Template()}, please provide this in your data and try again.");
                ok = false;
            }

            // Check that the order exists before it is deleted.
            var getRequest = new GetRequest();
            getRequest.ItemsPerPage = 1;
            getRequest.PageNo = 1;
            getRequest.SearchClause = $"SalesOrderNumber == \"{record.SalesOrderNumber}\"";
            getRequest.TemplateName = "Sales orders";
            var response = PeoplevoxConnection.Client.GetData(PeoplevoxConnection.Credentials, getRequest);

            // A non-zero ResponseId, which the other tasks treat as an error, rejects the record
            // just as a zero count does. The message goes to the record's own Errors as well as to
            // the returned list.
            if (response.ResponseId != 0 || response.TotalCount < 1)
            {
                var error = $"Sales Order does not exist so cannot be deleted: {record.SalesOrderNumber}";
                errors.Add(error);
                record.Errors.Add(error);
                ok = false;
            }

            return ok;
        }

        protected override string Template()
        {
            return "Sales orders";
        }
    }
}
