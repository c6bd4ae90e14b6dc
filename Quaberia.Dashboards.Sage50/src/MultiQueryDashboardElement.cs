/*
 * Runs a list of queries against the Sage 50 company in Connection, one after another, and passes
 * the first row of each to a subclass, which turns them into the element's numeric value.
 * CalculateValue reads Queries once and runs each query through ExportQuery into one shared temp
 * file. It loads that file as XML and keeps its first row. The loop stops at the first query that
 * does not succeed, and ProcessResult runs only when every query succeeded. The rows reach
 * ProcessResult in the same order as Queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage50;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Sage.Sage50.Objects;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    public abstract class MultiQueryDashboardElement : NumericDashboardElement, IConnectionDashboardElement<Sage50Company>
    {
        #region Constructors

        public MultiQueryDashboardElement()
        {
        }

        #endregion

        #region Connectivity

        /// <summary>
        /// Connection is not written to the element's XML, so it is supplied at run time. It is
        /// wrapped in a new ConnectionPointer for each query.
        /// </summary>
        [XmlIgnore]
        public Sage50Company Connection { get; set; }

        #endregion

        #region Querying

        /// <summary>
        /// Each entry is one query, and ProcessResult gets one row per entry in this order, so
        /// subclasses read their results by position.
        /// </summary>
        protected abstract List<string> Queries { get; }

        #endregion

        #region Result Calculation

        public override ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            var result = ResultCode.Success;
            // All queries write to this one file and each overwrites the last output, so every
            // result is loaded before the next query runs.
            string tempFile = Path.GetTempFileName();

            try
            {
                // Set off each query
                List<string> queries = Queries;
                List<XmlNode> queryResults = new List<XmlNode>();
                int i = 0;
                while (result.Success() && i < queries.Count)
                {
                    var query = queries[i];
                    // Root and Row must match the "/rows/row" path used below to read the file; if
                    // one is renamed, the lookup finds no rows.
                    ExportQuery exportQuery = new ExportQuery
                    {
                        Parent = parentTask.Parent,
                        ConnectionPointer = new ConnectionPointer<Sage50Company>(Connection),
                        OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, tempFile),
                        Query = query,
                        Root = "rows",
                        Row = "row",
                        DebugLoggingEnabled = taskDebugLoggingEnabled
                    };

                    // The counter is incremented before logging, so the first query is logged as
                    // query 1.
                    i++;
                    log.Debug(
                        $"Running query {i} for the '{Title}' element: {query}"
                    );
                    exportQuery.Run(new NullProgress(), log, new QuaberiaObject());
                    result = exportQuery.LastResult;

                    // Grab the results (and only take the first one found)
                    if (exportQuery.Success)
                    {
                        XmlDocument resultsDocument = new XmlDocument();
                        resultsDocument.Load(tempFile);
                        XmlNodeList results = resultsDocument.SelectNodes("/rows/row");
                        // A successful query that returns no rows ends the whole element with
                        // Fail, and the finally block still deletes the temp file.
                        if (results.Count == 0)
                        {
                            log.Error("The query did not return any results.");
                            return ResultCode.Fail;
                        }
                        queryResults.Add(results[0]);
                    }
                }

                // Only process the result if all queries were successful
                if (result.Success())
                {
                    ProcessResult(queryResults);
                }
            }
            finally
            {
                // This runs on success, on failure, on the early return and when ProcessResult or
                // StringToDouble throws.
                File.Delete(tempFile);
            }

            return result;
        }

        /// <summary>
        /// The value is parsed with the current culture, so "42" gives 42. Anything that does not
        /// parse, including an empty string, throws instead of returning a default.
        /// </summary>
        protected double StringToDouble(string value)
        {
            // Parse the value to return
            if (double.TryParse(value, out double doubleValue))
            {
                return doubleValue;
            }
            else
            {
                throw new Exception($"The query returned '{value}', which could not be interpreted as a number.");
            }
        }

        /// <summary>
        /// Each query will be a single row result.  This function will set the Value, given those rows.
        /// </summary>
        /// <param name="result">The first row returned by each query, in query order.</param>
        protected abstract void ProcessResult(List<XmlNode> result);

        #endregion
    }
}
