/*
 * Builds a two-column table of order types, ID and Type, for selection lists, using each type's
 * description as its label.
 */
using System.Data;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl.OptionProviders;

public class OrderTypeOptionProvider : BaseOptionProvider
{
    protected override DataTable GetOptionData(BrightpearlApiClient apiClient)
    {
        DataTable dtOptions = new DataTable();
        dtOptions.Columns.Add("ID");
        dtOptions.Columns.Add("Type");
        // A leading row with an empty ID and the label Any comes before the order types from the
        // API, which follow in the order returned.
        dtOptions.Rows.Add("", "Any");
        var orderTypes = apiClient.Get<OrderType>(ServiceEnum.order,"order-type");
        foreach (var orderType in orderTypes)
        {
            dtOptions.Rows.Add(orderType.id, orderType.description);
        }

        return dtOptions;
    }
}
