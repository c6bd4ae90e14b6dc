using System;
using Quaberia.Core.Log;
using Quaberia.Core.Connections;
using System.Data;
using Newtonsoft.Json;
using Quaberia.Core;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.SalesForce.OptionProviders
{
    /// <summary>
    /// Supplies the object picker rows as a two-column table, with Name holding the API name and
    /// Label the display text.
    /// </summary>
    public class SalesforceObjectOptionProvider : IDynamicOptionProvider<SalesforceOAuthConnection>
    {
        public DataTable GetOptions(SalesforceOAuthConnection connection)
        {
            DataTable DT = new DataTable();
            DT.Columns.Add("Name");
            DT.Columns.Add("Label");

            using (var l = new LogService())
            {
                // A failed connection throws rather than returning an empty table, so an empty
                // result always means a connected account with no visible objects.
                if (connection.Connect(PersistentConnectionService.Instance, l))
                {
                    var a = SalesforceHelper.GetObjects(connection);

                    var l_array = a.sObjects;
                    foreach (var i in l_array)
                    {
                        // Objects flagged deprecatedAndHidden are skipped so they are never
                        // offered for selection.
                        if (!i.deprecatedAndHidden)
                        {
                            DT.Rows.Add(i.name, i.label);
                        }
                    }
                }
                else
                {
                    throw new Exception("Failed to connect to Salesforce, see the log for more information.");
                }
            }

            return DT;
        }
    }
}
