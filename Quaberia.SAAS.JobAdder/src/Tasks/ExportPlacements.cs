/*
 * Exports JobAdder placements changed after DateModified to an XML file. It lists placements with
 * updatedAt later than that value and fetches each one again in full. Each placement is serialized
 * under a Placements root element, and DateModified moves just past the newest update seen so a
 * later run can start there. The listing is requested once, and the Items of that single response
 * are processed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder.ApiClient;
using Quaberia.SAAS.JobAdder.Api;
using Quaberia.SAAS.JobAdder.Objects;
using RestSharp;

namespace Quaberia.SAAS.JobAdder.Tasks
{
    public class ExportPlacements : JobAdderBase
    {
        /// <summary>
        /// Serves as the lower bound for placement updatedAt in the query. Each run advances it as
        /// records are processed.
        /// </summary>
        [Category("Export Settings"), DisplayName("Timesheets From"),
        Description("Rolling date to get timesheets from. Timesheets from this date until today's date minus 1 will be returned unless a 'Timesheets To' date is specified.")]
        public DateTime DateModified { get; set; }

        [Category("File Settings"), DisplayName("Output File"),
        Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        private string RootName = "Placements";

        public ExportPlacements()
        {
            Name = "Export Placements";
            DateModified = DateTime.Now;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "jobadder_export_placements.xml");
        }

        protected override QuaberiaObject RunJobAdderInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // With CheckCharacters off, the writer does not reject characters that are invalid in
            // XML text coming from the API. CloseOutput makes disposing the writer also close the
            // file stream.
            var xmlSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var outStream = OutputFile.OpenWrite("Output File", false, null, true))
            {
                using (var xmlWriter = XmlWriter.Create(outStream, xmlSettings))
                {
                    // Only the root element and its namespace declarations are written by hand.
                    // Each placement is then serialized as a child inside it.
                    xmlWriter.WriteStartElement(RootName);
                    xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                    // Instantiate the XmlSerializer.
                    var timesheetXmlSerializer = new XmlSerializer(typeof(Placement));

                    // Get Placements from JobAdder
                    var placementApi = new PlacementsApi(Connection) { SaveAPIDataToFile = DebugLoggingEnabled };

                    // The "s" format writes a sortable ISO 8601 date and time with no zone. The
                    // leading '>' asks for records updated after that moment.
                    var queryParameters = new List<Parameter>
                    {
                       new QueryParameter("updatedAt", ">" + DateModified.ToString("s"), true),
                    };
                    var data = placementApi.GetPlacements(Timeout, Retries, queryParameters);

                    log.Debug($"Downloading Placements where 'updatedAt' > {DateModified}.");

                    // With a null response or null Items nothing is written, the root element is
                    // still closed, and the result is NoResults.
                    if (data?.Items != null)
                    {
                        // Add the total count to LogAttributes and save to Brain for display during runtime.
                        InCount = data.TotalCount;

                        // Run thought the Placements
                        foreach (var record in data.Items)
                        {
                            // A second request per record fetches the full placement. From each
                            // listing item only PlacementId and UpdatedAt are used.
                            var placement = placementApi.GetPlacementById(record.PlacementId, Timeout, Retries);

                            timesheetXmlSerializer.Serialize(xmlWriter, placement);
                            
                            // Keeps DateModified one second past the newest update seen. Records
                            // updated at 10:00:00 and 10:05:00, with DateModified at 09:00, leave
                            // it at 10:05:01, so a query from that value skips both.
                            if (record.UpdatedAt >= DateModified)
                            {
                                DateModified = record.UpdatedAt.AddSeconds(1);
                            }
                        }
                    }

                    // WriteEndDocument closes the still-open root element, so the file is well
                    // formed even when no placements were written.
                    xmlWriter.WriteEndDocument();

                    // InCount was taken from the API's TotalCount, not from the number of
                    // placements actually serialized.
                    if (InCount > 0)
                    {
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.NoRecordsProcessed;
                    }
                }
            }
            progress.Complete();
            // The output file is returned on both the success path and the no-records path.
            return OutputFile.ToTaskReturnFile();
        }

    }
}
