/*
 * Builds a two-column Name/Label table of Salesforce objects for a dynamic option list. The
 * connection is opened first through the shared persistent connection service, and only then is
 * the object list fetched and filtered. A failed connect throws rather than returning an empty
 * table.
 */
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
    public class SalesforceObjectOptionProvider : IDynamicOptionProvider<SalesforceOAuthConnection>
    {
        public DataTable GetOptions(SalesforceOAuthConnection connection)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Label");

            // The log service is disposed when this block ends, including when the exception below
            // is thrown.
            using (var log = new LogService())
            {
                if (connection.Connect(PersistentConnectionService.Instance, log))
                {
                    var response = SalesforceHelper.GetObjects(connection);

                    var objects = response.sObjects;
                    foreach (var salesforceObject in objects)
                    {
                        // Objects flagged deprecatedAndHidden are skipped, so the table can hold
                        // fewer rows than response.sObjects.
                        if (!salesforceObject.deprecatedAndHidden)
                        {
                            // Values follow the column order added above: name goes into Name and
                            // label into Label.
                            table.Rows.Add(salesforceObject.name, salesforceObject.label);
                        }
                    }
                }
                else
                {
                    throw new Exception("Failed to connect to Salesforce, see the log for more information.");
                }
            }

            return table;
        }
    }
}
