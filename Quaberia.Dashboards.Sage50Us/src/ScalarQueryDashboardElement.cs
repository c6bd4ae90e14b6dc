/*
 * Runs the SQL strings that a subclass supplies through Queries against an ODBC connection and
 * turns the scalars into the element's numeric Value. CalculateValue opens one connection,
 * executes each query in list order, and passes the results, indexed like the queries, to
 * ProcessResult.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.ERP.Sage50US;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    public abstract class ScalarQueryDashboardElement : NumericDashboardElement, IConnectionDashboardElement<Sage50USConnection>
    {
        protected abstract List<string> Queries { get; }

        public override ResultCode CalculateValue(Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            var resultCode = ResultCode.Unknown;

            using (var connection = new OdbcConnection(Connection.ConnectionString))
            {
                connection.Open();

                var results = new List<object>();
                foreach (string queryString in Queries)
                {
                    log.Debug(string.Format("Running query for the '{0}' element: {1}", Title, queryString), LogLevelEnum.Task);

                    var queryCommand = connection.CreateCommand();
                    queryCommand.CommandText = queryString;

                    // ExecuteScalar returns the first column of the first row, or null when there
                    // is none; ResultToDouble later treats both null and DBNull as 0.
                    results.Add(queryCommand.ExecuteScalar());
                }

                ProcessResult(results);

                // Reached only if every query succeeded; an exception from Open or a query leaves
                // the method, and the using block disposes the connection.
                resultCode = ResultCode.Success;
            }

            return resultCode;
        }

        protected virtual void ProcessResult(List<object> results)
        {
            Value = ResultToDouble(results[0]);
        }

        protected double ResultToDouble(object result)
        {
            return result == null || result == DBNull.Value ? 0 : Convert.ToDouble(result);
        }

        [XmlIgnore]
        public Sage50USConnection Connection { get; set; }
    }
}
