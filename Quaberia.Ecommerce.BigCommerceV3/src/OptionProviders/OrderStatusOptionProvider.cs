/*
 * Builds the choice list for a status picker: it calls the v2/order_statuses endpoint through a
 * new BigCommerceApiClient and turns each status into an ID and Label row.
 */
using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.OptionProviders
{
    public class OrderStatusOptionProvider : IDynamicOptionProvider<BigCommerceV3Connection>
    {
        public DataTable GetOptions(BigCommerceV3Connection connection)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("Label");
            var client = new BigCommerceApiClient(connection);
            var templates = client.Get<ApiResponseV2Array<OrderStatus>>("v2/order_statuses");
            foreach (OrderStatus o in templates)
                dataTable.Rows.Add(o.id, o.custom_label);
            return dataTable;
        }
    }
}
