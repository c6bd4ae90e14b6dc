/*
 * Option list of warehouses: Warehouse records from the warehouse resource are reduced to their ID
 * and Name.
 */
using System.Collections.Generic;
using System.Data;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.DynamicOptionProviders;

public class WarehouseDynamicOptionProvider : BaseMintsoftDynamicOptionProvider<Warehouse>
{
    protected override string Resource => "/api/Warehouse";

    public override void AddColumnsToTable(DataTable table)
    {
        table.Columns.Add("ID");
        table.Columns.Add("Name");
    }

    public override void AddRowsToTable(DataTable table, List<Warehouse> records)
    {
        foreach (var record in records)
        {
            // Only ID and Name are kept; address, flags and other warehouse fields are dropped.
            table.Rows.Add(
                record.ID,
                record.Name
            );
        }
    }
}
