/*
 * Option list of order statuses, reusing the Status model with the order statuses resource and an
 * ID and Name layout.
 */
using System.Collections.Generic;
using System.Data;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.DynamicOptionProviders;

public class OrderStatusDynamicOptionProvider : BaseMintsoftDynamicOptionProvider<Status>
{
    protected override string Resource => "/api/Order/Statuses";

    public override void AddColumnsToTable(DataTable table)
    {
        table.Columns.Add("ID");
        table.Columns.Add("Name");
    }

    public override void AddRowsToTable(DataTable table, List<Status> records)
    {
        foreach (var record in records)
        {
            // Positional values: ID fills the first column and Name the second.
            table.Rows.Add(
                record.ID,
                record.Name
            );
        }
    }
}
