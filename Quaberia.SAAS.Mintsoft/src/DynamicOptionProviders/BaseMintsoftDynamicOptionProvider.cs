/*
 * Turns one GET resource into a DataTable of options for a connection. Subclasses give the
 * resource path and the table layout. GetOptions needs an open connection and requests a list of
 * TMintsoft. It calls AddColumnsToTable before AddRowsToTable so row values line up with the
 * columns. A null list is reported as an error; an empty list gives a table with columns and no
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RestSharp;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.DynamicOptionProviders;

public abstract class BaseMintsoftDynamicOptionProvider<TMintsoft> : IDynamicOptionProvider<MintsoftConnection>
    where TMintsoft : BaseMintsoftObject, new()
{
    public abstract void AddColumnsToTable(DataTable table);
    public abstract void AddRowsToTable(DataTable table, List<TMintsoft> records);
    protected abstract string Resource { get; }

    public DataTable GetOptions(MintsoftConnection connection)
    {
        using (new LogService())
        {
            try
            {
                if (!connection.IsOpen)
                    throw new Exception($"Please reinstantiate the connection, '{connection.Title}', via the connection manager.");

                var table = new DataTable();

                // create Mintsoft client
                var client = new MintsoftClient(connection);

                var records = new List<TMintsoft>();

                // create request
                var request = new RestSharp.RestRequest(Resource, Method.Get);

                // MintsoftClient.Execute waits and retries on 429 and throws for status 0 or 400
                // and above, so HTTP errors surface as exceptions before the null check below.
                var response = client.Execute<List<TMintsoft>>(request);

                if(response is { Data: not null })
                {
                    if(response.Data.Any())
                    {
                        records.AddRange(response.Data);
                    }
                }
                else
                {
                    throw new Exception($"There was an issue retrieving the data with connection, '{connection.Title}'.");
                }

                AddColumnsToTable(table);
                AddRowsToTable(table, records);

                return table;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
