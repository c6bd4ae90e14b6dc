/*
 * Builds a two-column table of order statuses, ID and Status, for selection lists, fetched through
 * the order service's order-status resource.
 */
using System.Data;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl.OptionProviders;

public class OrderStatusOptionProvider : BaseOptionProvider
{
    protected override DataTable GetOptionData(BrightpearlApiClient apiClient)
    {
        DataTable dtOptions = new DataTable();
        dtOptions.Columns.Add("ID");
        dtOptions.Columns.Add("Status");
        // A leading row with an empty ID and the label Any comes before the statuses from the API,
        // which follow in the order returned.
        dtOptions.Rows.Add("", "Any");
        var statuses = apiClient.Get<OrderStatus>(ServiceEnum.order, "order-status");
        foreach (var status in statuses)
        {
            dtOptions.Rows.Add(status.statusId, status.name);
        }

        return dtOptions;
    }
}
