/*
 * Builds the ID/Title option lists for dynamic option editors from a StoreFeeder list resource.
 * Subclasses name the resource and map each record to an ID and a title. GetOptions connects using
 * the active workflow's log, fetches the list and copies it into a two-column DataTable. It throws
 * if the connection fails or the list comes back missing or empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.API;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Orders;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.OptionProviders
{
    public abstract class BaseStoreFeederOptionProvider<TStoreFeederModel> : IDynamicOptionProvider<StoreFeederConnection>
    {
        protected abstract string Resource { get; }

        protected abstract string GetID(TStoreFeederModel record);

        protected abstract string GetTitle(TStoreFeederModel record);

        public DataTable GetOptions(StoreFeederConnection connection)
        {
            try
            {
                if (connection.Connect(PersistentConnectionService.Instance, RunTime.ActiveWorkflow.Log))
                {
                    var client = new StoreFeederClient(connection);
                    // A RestRequest with no method is a GET. The body is deserialised as a JSON
                    // list of the model type.
                    var response = client.Execute<List<TStoreFeederModel>>(new RestRequest($"{Resource}"));

                    // An empty list counts as failure just like a missing response, so a resource
                    // with no records throws instead of returning an empty table.
                    if (response != null && response.Data != null && response.Data.Count > 0)
                    {
                        var result = new DataTable();

                        // Column order must match the argument order in Rows.Add below: ID first,
                        // then Title.
                        result.Columns.Add("ID");
                        result.Columns.Add("Title");

                        foreach (var record in response.Data)
                        {
                            result.Rows.Add(GetID(record), GetTitle(record));
                        }

                        return result;
                    }
                    else
                    {
                        throw new Exception($"Failed to retrieve the data from StoreFeeder.");
                    }
                }
                else
                {
                    throw new Exception($"Failed to connect to StoreFeeder with the given connection.");
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
