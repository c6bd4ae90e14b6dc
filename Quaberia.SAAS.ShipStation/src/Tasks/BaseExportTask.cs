/*
 * Base for tasks that download ShipStation records of type T and write them as one XML list to
 * OutputFile. RunShipStationInternal opens the file, writes the root element and then calls the
 * subclass's ExportRecords. ExportRecords fetches the data and passes it to ProcessRecords. The
 * serializer and writer are held in fields so that ProcessRecords can reach them, which means
 * ProcessRecords only works while ExportRecords is running. GetAllPages and
 * GetAllPagesForEachParameter merge several API pages into one response, and the list parsers turn
 * a setting value into ids or strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.ShipStation.Client;
using Quaberia.SAAS.ShipStation.Model;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Provides get functionality for ShipStation.
    /// </summary>
    public abstract class BaseExportTask<T> : BaseShipStationTask
        where T : Record, new()
    {
        /// <summary>
        /// Both fields are created on each run in RunShipStationInternal and used by
        /// ProcessRecords; they are null before the first run.
        /// </summary>
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;

        /// <summary>
        ///     Write records in the specified format to the specified output.
        /// </summary>
        protected abstract void ExportRecords(IProgress progress, ILog log, QuaberiaObject input);

        #region Form controls

        /// <summary>
        ///     The QuaberiaObject to export the records to.
        /// </summary>
        [Category("Export Settings"), DisplayName("Output File"),
        Description("The file to export the records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        /// <summary>
        /// dataType only shapes the default file name, e.g. "carriers" gives
        /// shipstation_export_carriers.xml.
        /// </summary>
        public BaseExportTask(string dataType)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shipstation_export_{dataType}.xml");
        }

        protected override QuaberiaObject RunShipStationInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _xmlSerializer = new XmlSerializer(typeof(T));

            var sw = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // CloseOutput makes the writer close the stream as well; the root element is ended
            // inside the using block, before the writer is disposed.
            using (var outStream = OutputFile.OpenWrite("Output File"))
            using (_xmlWriter = XmlWriter.Create(outStream, sw))
            {
                WriteStartList(_xmlWriter, typeof(T));

                ExportRecords(progress, log, input);

                // InCount is set from the number of records actually written, which replaces any
                // total a subclass set earlier, so the two counts match even when the run is
                // cancelled part way.
                InCount = OutCount;
                _xmlWriter.WriteEndElement();
            }

            // Return the result.
            if (!progress.Cancelled)
                LastResult = ResultCode.Success;
            else
                LastResult = ResultCode.Cancelled;

            return OutputFile.ToTaskReturnFile();
        }

        protected void ProcessRecords(IEnumerable<T> records)
        {
            // Serialise each one
            foreach (var record in records)
            {
                // A record with an Id gets the ExternalId stored for that Id under this task's
                // parent, so exported data can be matched to the links an import recorded with
                // InsertRecord.
                if (record.Id.HasValue)
                    record.ExternalId = RunTime.Truth.GetExternalId(record, record.Id.Value.ToString(), Parent.Id);

                _xmlSerializer.Serialize(_xmlWriter, record);
                OutCount++;
            }
        }

        protected TResponse GetAllPages<TRecord, TResponse>(Func<int, TResponse> getPage, bool trackProgress = false) 
            where TRecord : Record 
            where TResponse : ApiPagedResponse<TRecord>, new ()
        {
            // The page count comes from the first response only, and a count of 0 is treated as 1,
            // so at least one page is fetched. Progress is page/pages, e.g. page 2 of 4 reports
            // 50. Cancellation is checked before each fetch and ends the loop with whatever has
            // been gathered so far.
            var results = new TResponse();
            var page = 1;
            int pages = 0;

            do
            {
                // Check for cancellation
                if (Parent.Progress.Cancelled)
                    break;

                var pageResults = getPage(page);
                if (pages == 0)
                    pages = pageResults.Pages > 0 ? pageResults.Pages : 1;

                results.Results.AddRange(pageResults.Results);

                if (trackProgress)
                    Parent.Progress.Update((int)(((double)page / (double)pages) * 100));

                page++;
            } while (page <= pages);

            // The merged result looks like a single page holding every record, so a caller that
            // pages on Pages stops after one call.
            results.Total = results.Results.Count;
            results.Page = 1;
            results.Pages = 1;

            return results;
        }

        protected TResponse GetAllPagesForEachParameter<TRecord, TParam, TResponse>(Func<TParam, int, TResponse> getPage, List<TParam> parameters)
            where TRecord : Record
            where TResponse : ApiPagedResponse<TRecord>, new()
        {
            var results = new TResponse();
            // A float counter keeps the division fractional, e.g. after 1 of 3 parameters progress
            // is 33. An empty list skips the loop, so Count is never used as a divisor.
            var i = 0F;

            foreach (var parameter in parameters)
            {
                // Check for cancellation
                if (Parent.Progress.Cancelled)
                    break;

                // Each parameter is fully paged without its own progress updates, so progress
                // reflects parameters done rather than pages done.
                var pageResults = GetAllPages<TRecord, TResponse>((page) => { return getPage(parameter, page); }, false);
                results.Results.AddRange(pageResults.Results);

                i++;
                Parent.Progress.Update((int)(i / parameters.Count * 100));
            }

            results.Total = results.Results.Count;
            results.Page = 1;
            results.Pages = 1;

            return results;
        }

        protected List<int> ParseListOfInts(QuaberiaObject input, string settingName)
        {
            var results = new List<int>();

            // Example: "12, 34,,x" yields 12 and 34, because TryParse accepts surrounding spaces,
            // and logs a warning for "x".
            var list = ParseListOfStrings(input);
            foreach (var stringValue in list)
            {
                if (int.TryParse(stringValue, out var intValue))
                    results.Add(intValue);
                else
                    Parent.Log.Warning($"The value '{stringValue}' in the {settingName} setting is not a valid integer, so it won't be present in the export.");
            }

            return results;
        }

        protected List<string> ParseListOfStrings(QuaberiaObject input)
        {
            List<string> stringList;

            // A list value is used as given. Any other value is cast to a string and split on
            // commas, which drops empty entries but keeps the spaces around items.
            if (input.Type == QuaberiaObjectType.ListValue)
            {
                stringList = (List<string>)input;
            }
            else
            {
                var s = (string)input;
                stringList = new List<string>();
                stringList.AddRange(s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }

            return stringList;
        }
    }
}
