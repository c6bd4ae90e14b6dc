/*
 * Supplies a two-column table of HubSpot object types for a selection list. It connects the given
 * connection, builds an API client from it, takes the standard and custom object types, and adds
 * one row per type ordered by plural label.
 */
using System.Data;
using System.Linq;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Objects;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using static Quaberia.Core.RunTime;

namespace Quaberia.CRM.HubSpot.DynamicOptionProviders
{
    public class ObjectTypeOptionProvider : IDynamicOptionProvider<HubSpotConnection>
    {
        public DataTable GetOptions(HubSpotConnection connection)
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("ID");

            connection.Connect(PersistentConnectionService.Instance, ActiveWorkflow.Log);
            var apiClient = new HubSpotApiClient(connection);

            var list = ObjectTypeHelper.GetAllObjectTypes(apiClient.Schemas);
            // Each row holds the plural label under Name and the type ID under ID, matching the
            // order in which the columns were added above.
            foreach ((string Id, string Singular, string Plural) in list.OrderBy(t => t.Plural))
            {
                table.Rows.Add(Plural, Id);
            }

            return table;
        }
    }
}
