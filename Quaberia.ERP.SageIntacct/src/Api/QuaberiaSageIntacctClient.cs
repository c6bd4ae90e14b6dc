/*
 * Wraps an Intacct OnlineClient so single and batch requests run synchronously and, when the
 * connection's tracker is enabled, are counted against the current month. Execute and ExecuteBatch
 * block on the SDK task and then call UpdateMonthsApiCalls before returning the response. The
 * count lives in the connection's Months collection, keyed by month name and year. That collection
 * is trimmed once it holds more than MaxMonths entries, and the connection is saved after each
 * tracked call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intacct.SDK;
using Intacct.SDK.Functions;
using Intacct.SDK.Xml;
using Quaberia.Core.Connections;
using Quaberia.ERP.SageIntacct.Helpers;

namespace Quaberia.ERP.SageIntacct.Api
{
    public class QuaberiaSageIntacctClient
    {
        /// <summary>
        /// Once Months holds more than this many entries, one entry is removed per tracked call.
        /// </summary>
        private const int MaxMonths = 3;

        private readonly OnlineClient _client;
        private readonly SageIntacctConnection _connection;

        public QuaberiaSageIntacctClient(OnlineClient client, SageIntacctConnection connection)
        {
            _client = client;
            _connection = connection;
        }

        public OnlineResponse Execute(IFunction query)
        {
            var task = _client.Execute(query);
            // If the request faults, Wait throws here, so a failed call is never counted.
            task.Wait();

            UpdateMonthsApiCalls();

            return task.Result;
        }

        public OnlineResponse ExecuteBatch(List<IFunction> queries)
        {
            var task = _client.ExecuteBatch(queries);
            task.Wait();

            UpdateMonthsApiCalls();

            return task.Result;
        }

        private void UpdateMonthsApiCalls()
        {
            if (_connection.IsApiCallTrackerEnabled)
            {
                // Get current month.
                var now = DateTime.Now;
                // Keys are the month name, formatted with the current culture, and the four-digit
                // year, so every call in the same calendar month updates the same entry.
                var month = _connection.Months[now.ToString("MMMM"), now.ToString("yyyy")];

                // Increment count.
                month.Count += 1;

                // Send email if warning limit was reached.
                EmailHelper.SendApiCallWarningLimitEmail(_connection, month);

                // Remove older months.
                if (_connection.Months.Count > MaxMonths)
                {
                    // Drops whichever entry comes first in the collection's order; only one is
                    // removed, so four entries become three.
                    var monthToRemove = _connection.Months.First();
                    _connection.Months.Remove(monthToRemove);
                }

                // Save changes.
                using (var connectionService = new ConnectionService())
                {
                    // Persists both the new count and any trimming on every tracked call.
                    connectionService.SaveConnection(_connection);
                }
            }
        }
    }
}
