using RestSharp;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using Quaberia.SAAS.WordPress;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.Ecommerce.WooCommerceV3.Tasks
{
    /// <summary>
    /// Base task for downloading records from WooCommerce.
    /// </summary>
    [System("Ecommerce", "WooCommerce", "Version 3.5+")]
    public abstract class WooCommerceV3BaseDownload<T> : WordPressBase where T : BaseWooCommerceObject
    {
        /// <summary>
        /// Running high-water marks, in UTC, for the dates seen in this run. They are written back
        /// to DownloadSettings only when the run succeeds.
        /// </summary>
        protected DateTime _workingModifiedDate;
        protected DateTime _workingCreatedDate;

        /// <summary>
        /// Gets the WooCommerce API resource for the implementing task.
        /// </summary>
        /// <returns>The resource to target for the task.</returns>
        protected abstract string GetResource();


        [Category("File Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        
        [Category("Export Settings"), DisplayName("Page Size"), Description("The number of records to export per page.")]
        public int PageSize { get; set; }

        [Category("Export Settings"), DisplayName("Export Setting"), Description("Choose what records should be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadSettings DownloadSettings { get; set; }

        [Category("Export Settings"), DisplayName("Record IDs"), Description("To export specific records, enter a comma separated list of the record IDs here.")]
        public QuaberiaObject RecordIds { get; set; }


        public WooCommerceV3BaseDownload(string defaultOutputFileName)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFileName);

            PageSize = Consts.Default.PageSize;

            DownloadSettings = new DownloadSettings();
            RecordIds = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }


        /// <summary>
        /// Runs the download by downloading all the records from the API matching the download settings.
        /// Constructs an XML file from the response containing all the requested records.
        /// </summary>
        /// <param name="progress">The progress tracker so the user can see progress on the task, and cancel the task.</param>
        /// <param name="log">The log file to log debug/warning/error messages to.</param>
        /// <param name="input">The input of the task, passed on when building additional request parameters.</param>
        /// <returns>An output file containing the all the downloaded records.</returns>
        protected override QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // The working dates start from the saved settings, so a run with no newer records
            // leaves the filters as they were.
            _workingModifiedDate = DownloadSettings.DateModified.ToUniversalTime();
            _workingCreatedDate = DownloadSettings.DateCreated.ToUniversalTime();

            XmlWriterSettings writerSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (Stream outputStream = OutputFile.OpenWrite("Output File", false, null, true))
            using (XmlWriter writer = XmlWriter.Create(outputStream, writerSettings))
            {
                WriteStartList(writer, typeof(T));


                // Starts at 1 so the loop makes its first request. The real total page count comes
                // back with each response and replaces it.
                int totalPages = 1;
                int pagesDownloaded = 0;
                int i = 0;

                try
                {
                    // Cancelling stops the loop between pages, never partway through one; records
                    // already written stay in the file.
                    while (pagesDownloaded < totalPages && !progress.Cancelled)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));

                        List<T> resultsPage = Client.Get<List<T>>("wc/v3",
                                                                 GetResource(),
                                                                 GetParameters(pagesDownloaded, input),
                                                                 out i,
                                                                 out totalPages);

                        // InCount is the record total reported by the API, not the number of
                        // records that passed the filter, so progress can stay below 100 when
                        // records are skipped.
                        InCount = i;
                        pagesDownloaded++;

                        foreach (T record in resultsPage)
                        {
                            // If not inserting/updating because the record is filtered out by the input settings then don't process it.
                            if (ShouldOutput(record))
                            {
                                if (record.id.HasValue)
                                {
                                    // The external id is looked up from stored mappings keyed on
                                    // the WooCommerce id and the parent workflow, so exported
                                    // records keep the identifiers they were imported under.
                                    record.external_id = RunTime.Truth.GetExternalId(record, record.id.ToString(), Parent.Id);
                                }

                                ProcessRecord(record);

                                serializer.Serialize(writer, record);
                                OutCount++;
                            }

                            if (InCount > 0)
                            {
                                progress.Update((int)(((float)OutCount / InCount) * 100));
                            }

                            // Filtered-out records still advance the high-water marks, so later
                            // runs skip them too.
                            UpdateCreatedAndModifiedDates(record);
                        }

                    }

                    // Success depends on records existing on the server, not on any passing the
                    // filter. A run that filters out every record still reports SuccessData.
                    if (InCount > 0)
                    {
                        LastResult = ResultCode.SuccessData;
                    }
                    else
                    {
                        LastResult = ResultCode.SuccessNoData;
                    }
                }
                catch (ConnectionException)
                {
                    // Connection failures are rethrown to the caller. Any other error is logged,
                    // and the partial file is still closed properly.
                    throw;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    LastResult = ResultCode.Fail;
                }

                // WriteEndDocument closes every element still open, including the list started by
                // WriteStartList, so the file stays well-formed XML even after an error.
                writer.WriteEndDocument();
            }

            if (progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else if (LastResult.Success() && !RecordIds.HasValue)
            {
                // Saved dates are converted back to local time so that ToUniversalTime on the next
                // run restores the same instants.
                DownloadSettings.DateCreated = _workingCreatedDate.ToLocalTime();
                DownloadSettings.DateModified = _workingModifiedDate.ToLocalTime();
            }

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Gets the parameters required to download the page requested as defined in the DownloadInput class.
        /// </summary>
        /// <param name="pagesDownloaded">The number of pages already downloaded. Used to set initial page.</param>
        /// <returns>The parameters to use for the API request.</returns>
        private List<Parameter> GetParameters(int pagesDownloaded, QuaberiaObject input)
        {
            List<Parameter> parameters = new List<Parameter>();

            parameters.Add(new QueryParameter("per_page", PageSize.ToString()));
            // The API's page numbers start at 1, so the count of pages already fetched is shifted
            // by one.
            parameters.Add(new QueryParameter("page", (pagesDownloaded+1).ToString()));

            if (RecordIds.HasValue)
            {
                string recordIds = (string)RecordIds;
                // The ids are passed through unchanged; the comma-separated format is left for
                // WooCommerce to parse.
                parameters.Add(new QueryParameter("include", recordIds));
            }

            parameters.AddRange(GetAdditionalParameters(input));

            return parameters;
        }

        /// <summary>
        /// Get additional parameters that are specific to the implementing task.
        /// </summary>
        /// <returns>The parameters to add to the API request.</returns>
        protected virtual List<Parameter> GetAdditionalParameters(QuaberiaObject input)
        {
            return new List<Parameter>();
        }

        /// <summary>
        /// Determines if the record should be output to the output file based on the DownloadSettings.
        /// </summary>
        /// <param name="record">The record in question.</param>
        /// <returns>True if the record should be output, otherwise false.</returns>
        private bool ShouldOutput(T record)
        {
            switch (DownloadSettings.ExportType)
            {
                case ExportTypeEnum.Modified:
                    // Modified mode also exports records that were newly created. Comparisons are
                    // strict, which the +1 second in UpdateCreatedAndModifiedDates depends on.
                    if ((record.date_modified_gmt.HasValue && record.date_modified_gmt.Value > DownloadSettings.DateModified.ToUniversalTime())
                        || (record.date_created_gmt.HasValue && record.date_created_gmt.Value > DownloadSettings.DateCreated.ToUniversalTime()))
                    {
                        return true;
                    }
                    else
                    {
                        Parent.Log.Debug(string.Format("Skipping record with ID {0}, it is not new or modified", record.id), LogLevelEnum.Task);
                        return false;
                    }
                case ExportTypeEnum.New:
                    if (record.date_created_gmt.HasValue
                        && record.date_created_gmt.Value > DownloadSettings.DateCreated.ToUniversalTime())
                    {
                        return true;
                    }
                    else
                    {
                        Parent.Log.Debug(string.Format("Skipping record with ID {0}, it is not new", record.id), LogLevelEnum.Task);
                        return false;
                    }
                case ExportTypeEnum.All:
                default:
                    return true;
            }
        }


        /// <summary>
        /// Process a record before outputting it to the output file.
        /// </summary>
        /// <param name="record">The record being processed.</param>
        protected virtual void ProcessRecord(T record)
        {
            
        }


        /// <summary>
        /// Update the created date and modified dates to equal the created and modified dates of the record if appropriate.
        /// </summary>
        /// <param name="record">The record being processed.</param>
        protected virtual void UpdateCreatedAndModifiedDates(T record)
        {
            if (record.date_modified_gmt.HasValue)
            {
                if (record.date_modified_gmt.Value > _workingModifiedDate)
                {
                    // One second is added so the record that set the mark fails the strict
                    // greater-than test on the next run and is not exported again.
                    _workingModifiedDate = record.date_modified_gmt.Value.AddSeconds(1);
                }
            }

            if (record.date_created_gmt.HasValue)
            {
                if (record.date_created_gmt.Value > _workingCreatedDate)
                {
                    _workingCreatedDate = record.date_created_gmt.Value.AddSeconds(1);
                }
            }
        }

        /// <summary>
        /// Get the deserializer to use for the request.
        /// Returns a custom JSON deserializer which handles some WooCommerce
        /// specific issues.
        /// </summary>
        /// <returns>The deserializer to use for the request.</returns>
        protected override IRestSerializer GetDeserializer()
        {
            return new WooCommerceJsonSerializer();
        }
    }
}
