/*
 * Option list of courier services. The base class loads CourierService records, and this class
 * lists each one by ID and Name.
 */
using System.Collections.Generic;
using System.Data;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.DynamicOptionProviders;

public class CourierServiceDynamicOptionProvider : BaseMintsoftDynamicOptionProvider<CourierService>
{
    protected override string Resource => "/api/Courier/Services";

    public override void AddColumnsToTable(DataTable table)
    {
        table.Columns.Add("ID");
        table.Columns.Add("Name");
    }

    public override void AddRowsToTable(DataTable table, List<CourierService> records)
    {
        foreach (var record in records)
        {
            // Row values must stay in column order, ID then Name, because rows are added by
            // position.
            table.Rows.Add(
                record.ID,
                record.Name
            );
        }
    }
}
