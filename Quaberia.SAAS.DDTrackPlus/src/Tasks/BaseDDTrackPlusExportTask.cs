/*
 * Runs an export: one POST to the resource named by the subclass, writing each returned record as
 * an element of an XML output file under a pluralized root. Subclasses supply Resource and may
 * override ProcessRecord to adjust each record before it is serialized. Any failure during the run
 * propagates to the base task, which logs it and marks the run failed. Otherwise the result is
 * Cancelled, SuccessNoData or Success, chosen from the cancel flag and the count written.
 */
using RestSharp;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DDTrackPlus.API.Model;

namespace Quaberia.SAAS.DDTrackPlus.Tasks
{
    public abstract class BaseDDTrackPlusExportTask<T> : BaseDDTrackPlusTask<T>
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Read only when the run starts, after the base task has set Connection, so overrides may
        /// depend on it.
        /// </summary>
        protected abstract string Resource { get; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The argument only names the default output file, for example
        /// dd_track_plus_export_orders.xml; the endpoint comes from Resource.
        /// </summary>
        public BaseDDTrackPlusExportTask(string resource)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dd_track_plus_export_{resource}.xml");
        }

        #endregion Constructors

        #region Methods

        protected virtual void ProcessRecord(T record)
        {
        }

        protected override QuaberiaObject RunDDTrackPlusInternal()
        {
            Progress.Update(0);

            using (var outputFileStream = OutputFile.OpenWrite("Output File", overwriteFile: true))
            {
                using (var xmlWriter = XmlWriter.Create(outputFileStream, XmlWriterSettings))
                {
                    WriteStartList(xmlWriter);

                    // The request has no body; the endpoint alone selects which records are
                    // returned.
                    var request = new RestRequest(Resource, Method.Post);

                    try
                    {
                        var response = Client.Execute<DDTrackPlusListResponse<T>>(request);

                        HttpStatusCode statusCodeOK = HttpStatusCode.OK;

                        if (response != null)
                        {
                            if (response.StatusCode == statusCodeOK && response.Data != null && response.Data.Records != null)
                            {
                                InCount = response.Data.Records.Count;

                                for (int i = 0; i < response.Data.Records.Count; i++)
                                {
                                    var record = response.Data.Records[i];

                                    if (Progress.Cancelled)
                                        break;

                                    try
                                    {
                                        ProcessRecord(record);

                                        XmlSerializer.Serialize(xmlWriter, record);

                                        OutCount++;
                                    }
                                    finally
                                    {
                                        // Progress uses the zero-based index, so with 10 records
                                        // it reports 0, 10 and so on up to 90 as each record
                                        // finishes. A record whose processing throws still updates
                                        // progress before the exception leaves the loop.
                                        Progress.Update((int)(((float)i / InCount) * 100));
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception($"An unexpected error has occurred. Unable to determine the response from the DD Track+ API\n\n{response.Content}");
                            }
                        }
                        else
                        {
                            throw new Exception("An unexpected error has occurred. Unable to determine the response from the DD Track+ API.");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // Closes the root element opened by WriteStartList, so a cancelled run still
                    // gets a well-formed file holding the records written so far.
                    xmlWriter.WriteEndDocument();
                }
            }

            LastResult = Progress.Cancelled ? ResultCode.Cancelled : OutCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return OutputFile.ToTaskReturnFile();
        }

        #endregion Methods
    }
}
