/*
 * Builds a DataTable of selectable options from a DPD GET endpoint. GetOptions tests the
 * connection, sends a GET to the path a subclass gives through Resource, and reads the body as a
 * DPDResponse wrapping DPDObject. On an OK reply that has a result, the subclass first defines the
 * columns and then fills the rows. Every other outcome is thrown as an exception carrying DPD's
 * error list, a fixed parse message or the connection test's message.
 */
using RestSharp;
using System;
using System.Data;
using System.Linq;
using System.Net;

using Quaberia.SAAS.DPD.APIClient;
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.SAAS.DPD.Objects;
using Quaberia.SAAS.DPD.Properties;

using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;

namespace Quaberia.SAAS.DPD.OptionProviders
{
    /// <summary>
    /// DPDObject is the payload type inside DPDResponse; each subclass picks it and maps it to
    /// rows.
    /// </summary>
    public abstract class BaseDPDOptionProvider<DPDObject> : IDynamicOptionProvider<DPDConnection> where DPDObject : new()
    {
        public abstract void AddColumnsToTable(DataTable table);

        public abstract void AddRowsToTable(DataTable table, DPDObject records);

        public DataTable GetOptions(DPDConnection connection)
        {
            using (var log = new LogService())
            {
                try
                {
                    string errorMessage;

                    if (connection.TestConnection(out errorMessage))
                    {
                        DPDAPIClient client = new DPDAPIClient(connection);
                        DPDRestRequest request = new DPDRestRequest();
                        request.Method = Method.Get;
                        request.Resource = Resource();

                        var result = client.Execute<DPDResponse<DPDObject>>(request);

                        if  (result.StatusCode == HttpStatusCode.OK && result.Data != null && result.Data.Result != null)
                        {
                            DataTable table = new DataTable();
                            // Columns must exist before rows are added, because the shown subclass
                            // adds row values by position into the columns made here.
                            AddColumnsToTable(table);
                            AddRowsToTable(table, result.Data.Result);
                            return table;
                        }

                        // Reached when the status isn't OK or the body lacks a result. Two errors
                        // become two lines under the heading, each as 'code - message'.
                        if (result.Data != null && result.Data.Errors != null && result.Data.Errors.Count > 0)
                        {
                            throw new Exception($"There was an error from DPD:\n\n{string.Join("\n", result.Data.Errors.Select(e => $"{e.Code} - {e.Message}"))}");
                        }

                        throw new Exception($"There was an error from DPD and the response could not be parsed.");
                    }
                    else
                    {
                        throw new Exception(errorMessage);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        public abstract string Resource();
    }
}
