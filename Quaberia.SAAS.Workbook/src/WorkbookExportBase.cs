using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbook.Interfaces;
using Quaberia.SAAS.Workbook.Objects;

using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbook
{
    /// <summary>
    /// Downloads all records at the chosen status, keeps those updated after the rolling
    /// ModifiedDate, enriches them and writes them to the output file.
    /// </summary>
    public abstract class WorkbookExportBase<T> : WorkbookBase
        where T : BaseWorkbookObject, ITrackModifications
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the downloaded records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Only records updated strictly after this value are exported. After each run with results
        /// it moves forward to the newest exported update, so unchanged records are not exported
        /// again.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Modification Date")]
        [Description("Rolling date to filter records from Workbook.")]
        public DateTime? ModifiedDate { get; set; } = DateTime.Now;

        #endregion Properties

        #region Constructors

        public WorkbookExportBase(string defaultOutputFile)
            : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFile);
        }


        #endregion Constructors

        #region Methods

        protected override QuaberiaObject RunWorkbookInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Initialise API for connection to workbook
            string workbookEndpoint = GetWorkbookEndpoint();
            using (Stream outStream = OutputFile.OpenWrite("Output File", false, null, true))
            {
                // Send request to workbook API
                using (HttpResponseMessage response = WorkbookConnection.WorkbookApiHelper.Request(workbookEndpoint, method: "GET", id: WorkbookConnection.id, pid: WorkbookConnection.pid, ssid: out _, sspid: out _))
                {
                    // store response content in string object
                    var content = response.Content.ReadAsStringAsync().Result;

                    // Initialise lists to deserialise string object to work with - will add these back to outstream at the end
                    List<T> fullRecords = new List<T>();
                    List<T> filteredRecords = new List<T>();
                    if (response.IsSuccessStatusCode)
                    {
                        TimeZoneInfo serverTZ = TimeZoneInfo.FindSystemTimeZoneById("Central Europe Standard Time");
                        // ModifiedDate in the server's time zone, as the records' dates are.
                        DateTime? serverModifiedDate = ModifiedDate.HasValue ? TimeZoneInfo.ConvertTime(ModifiedDate.Value, serverTZ) : ModifiedDate;

                        // Deserialise the content objects
                        fullRecords = JsonConvert.DeserializeObject<List<T>>(content
                            , new JsonSerializerSettings
                            {
                                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
                            });

                        // Filter down the results to the correct modified date
                        foreach (T record in fullRecords)
                        {
                            // This compares the raw server-time value with ModifiedDate in server
                            // time, before the record's date is converted; a null ModifiedDate makes
                            // the comparison false and exports nothing.
                            if ( record.UpdateDate > serverModifiedDate)
                            {
                                // Convert the update date from the server time zone to UTC
                                record.UpdateDate = TimeZoneInfo.ConvertTime(record.UpdateDate, serverTZ, TimeZoneInfo.Utc);
                                filteredRecords.Add(record);
                            }
                        }
                        if (filteredRecords.Count > 0)
                        {
                            // The newest value is already in UTC, so the new rolling date is that
                            // moment converted to local time.
                            DateTime lastRecord = filteredRecords.OrderByDescending(t => t.UpdateDate).First().UpdateDate;

                            // This basically updates the rolling date to record that they have been transferred.
                            ModifiedDate = TimeZoneInfo.ConvertTime(lastRecord, TimeZoneInfo.Local);
                            GetSubClasses(filteredRecords);
                        }

                        // Keep track of the number of records we have exported.
                        InCount += filteredRecords.Count;
                    }
                    else
                    {
                        var apiError = WorkbookConnection.WorkbookApiHelper.DeserialiseAPIResponse(response);
                        // DeserialiseAPIResponse can return null for an empty body, which is
                        // handled here; a non-null result without a ResponseStatus throws a null
                        // reference instead.
                        if (apiError != null)
                        {
                            throw new Exception("Error exporting" + ": " + apiError.ResponseStatus.Message);
                        }
                        else
                        {
                            throw new Exception(response.ReasonPhrase);
                        }
                    }
                    // The file is written only when the request succeeded; an error throws first,
                    // so no records are written.
                    SerializeStreamHelper.Serialize(outStream, filteredRecords);
                }
            }

            LastResult = ResultCode.Success;
            log.Debug(string.Format("Exported {0} from {1}", InCount, workbookEndpoint), LogLevelEnum.Task);
            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Hook for per-record lookups, run only when at least one record passed the filter.
        /// </summary>
        protected virtual void GetSubClasses(List<T> records)
        {
        }


        protected abstract string GetWorkbookEndpoint();

        #endregion Methods
    }
}
