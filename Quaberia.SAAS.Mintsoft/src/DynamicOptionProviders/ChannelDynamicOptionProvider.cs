/*
 * Option list of order channels: the Channel records that the base class fetches become an ID and
 * Name table.
 */
using System.Collections.Generic;
using System.Data;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.DynamicOptionProviders;

public class ChannelDynamicOptionProvider : BaseMintsoftDynamicOptionProvider<Channel>
{
    protected override string Resource => "/api/Order/Channels";

    public override void AddColumnsToTable(DataTable table)
    {
        table.Columns.Add("ID");
        table.Columns.Add("Name");
    }

    public override void AddRowsToTable(DataTable table, List<Channel> records)
    {
        foreach (var record in records)
        {
            // One row per channel, with values in the same order as the columns: ID first, then
            // Name.
            table.Rows.Add(
                record.ID,
                record.Name
            );
        }
    }
}
