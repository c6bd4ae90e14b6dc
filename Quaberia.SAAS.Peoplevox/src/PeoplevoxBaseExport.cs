using System;
using System.Xml;
using System.Xml.XPath;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using System.Xml.Serialization;
using System.IO;
using Quaberia.SAAS.Peoplevox.PVXService;
using Quaberia.Core.Editors;
using System.Drawing.Design;
using Quaberia.SAAS.Peoplevox.Editors;
using Quaberia.SAAS.Peoplevox.Converters;
using System.Text;
using Quaberia.SAAS.Peoplevox.Helpers;

namespace Quaberia.SAAS.Peoplevox
{
    /// <summary>
    /// Generic paged export: requests pages until a short page arrives, writing each record to the
    /// output XML as it goes.
    /// </summary>
    public abstract class PeoplevoxBaseExport<PVXObject, ListOfPVXObject> : PeoplevoxBase
        where PVXObject : BaseObject, new()
        where ListOfPVXObject : List<PVXObject>, new()
    {
        #region Members

        /// <summary>
        /// The serializer used to write output to the output file
        /// </summary>
        XmlSerializer xmlSerializer;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the export timeout.
        /// </summary>
        /// <value>
        /// The export timeout.
        /// </value>
        [Category("Export Settings"), DisplayName("Timeout (In Minutes)"), Description("Amount of time (in minutes) to allow Quaberia to run an operation")]
        public int ExportTimeout { get; set; }

        /// <summary>
        /// Gets or sets the output file.
        /// </summary>
        /// <value>
        /// The output file.
        /// </value>
        [Category("File Settings"), DisplayName("Output File"), Description("The file to save downloaded records to")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets the API Call Delay.
        /// </summary>
        [Category("Peoplevox Settings"), DisplayName("API Call Delay"), Description("The number of seconds to wait between sending requests to the Peoplevox API")]
        public int ApiCallDelay { get; set; }

        /// <summary>
        /// Gets or sets the number of items per page.
        /// </summary>
        [Category("Peoplevox Settings"), DisplayName("Items Per Page"), Description("Specify the amount of items to import/export per page.")]
        public int? ItemsPerPage { get; set; }

        /// <summary>
        /// Gets or sets the search clauses.
        /// </summary>
        [Category("Peoplevox Settings"), DisplayName("Search Clauses"), Description("Optionally apply search clauses to your export"), TypeConverter(typeof(SearchClauseConverter))]
        public List<SearchClause> SearchClauses { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PeoplevoxBaseExport"/> class.
        /// </summary>
        public PeoplevoxBaseExport(string template)
            : base()
        {
            // Defaults: a 10 minute timeout, a 1 second pause between calls and 100 items per
            // page.
            this.ExportTimeout = 10;
            this.ApiCallDelay = 1;
            this.ItemsPerPage = 100;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("peoplevox_export_{0}.xml", template));
            SearchClauses = new List<SearchClause>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the response for the requested page.
        /// </summary>
        /// <returns></returns>
        protected abstract IntegrationResponse GetResponse(int itemsPerPage, int pageNo, string search, string filter);

        /// <summary>
        /// Gets the external identifier of the record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected abstract string GetExternalId(PVXObject record);

        /// <summary>
        /// Gets the internal identifier of the record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected abstract string GetInternalId(PVXObject record);

        /// <summary>
        /// Generates the filter clause.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetFilterClause()
        {
            return string.Empty;
        }

        /// <summary>
        /// Generates filter clause to filter records in API
        /// </summary>
        /// <returns></returns>
        protected abstract string GetSearchClause();

        /// <summary>
        /// Gets the page count.
        /// </summary>
        /// <param name="itemsPerPage">The items per page.</param>
        /// <returns></returns>
        protected virtual int GetItemsPerPage(int itemsPerPage)
        {
            // The base version ignores its argument and returns the configured value; overrides
            // may cap it.
            return this.ItemsPerPage.Value;
        }

        /// <summary>
        /// Gets the subclasses.
        /// </summary>
        /// <param name="records">The records.</param>
        protected virtual void GetSubClasses(List<PVXObject> records)
        {

        }

        /// <summary>
        /// Tidy up settings. Useful for task inheritors using export modified
        /// </summary>
        /// <param name="records"></param>
        protected virtual void TidyUpSettings(List<PVXObject> records)
        {

        }

        /// <summary>
        /// This method must be implemented in the derived class, and will be called by the parent 'Run' method once it is safe to proceed.
        /// </summary>
        protected override void RunPeoplevoxInternal()
        {
            // ItemsPerPage is nullable so an emptied setting in the property grid is caught here
            // before any request.
            if (!ItemsPerPage.HasValue)
                throw new Exception("You have not provided a value for filtering items per page.");

            var itemsPerPage = GetItemsPerPage(ItemsPerPage.Value);

            //Update Timeout
            var exportTimeout = TimeSpan.FromMinutes(ExportTimeout);
            // The same timeout is applied to the channel operation and to every binding timeout,
            // so one long page download is not cut short by a shorter default.
            this.PeoplevoxConnection.Client.InnerChannel.OperationTimeout = exportTimeout;
            this.PeoplevoxConnection.Client.Endpoint.Binding.CloseTimeout = exportTimeout;
            this.PeoplevoxConnection.Client.Endpoint.Binding.OpenTimeout = exportTimeout;
            this.PeoplevoxConnection.Client.Endpoint.Binding.ReceiveTimeout = exportTimeout;
            this.PeoplevoxConnection.Client.Endpoint.Binding.SendTimeout = exportTimeout;

            //Create our object for holding all the found objects
            ListOfPVXObject records = new ListOfPVXObject();

            IntegrationResponse searchResponse = null;

            int pageNo = 0;

            DateTime? lastApiCall = null;

            string filter = GetFilterClause();

            //Only show filter log in debug(development)
            if (!string.IsNullOrEmpty(filter))
                Log.Debug($"Filter: {filter}", LogLevelEnum.Task);

            string search = GetSearchClause();

            if (!string.IsNullOrEmpty(search))
                Log.Debug($"Search: {search}", LogLevelEnum.Task);

            try
            {
                // The list type's XmlType name becomes the root element, so output matches what
                // deserializing a ListOfPVXObject expects.
                var xmlTypeAttribute = GetXmlTypeAttribute();

                if (xmlTypeAttribute == null)
                    throw new Exception("Fatal error: You need to specify the XmlTypeAttribute on your list class. See Objects/Customer.cs for an example.");

                var xmlWriterSettings = new XmlWriterSettings();
                {
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.CloseOutput = true;
                    // Character checking is off so unusual characters in service data do not abort
                    // the whole file.
                    xmlWriterSettings.CheckCharacters = false;
                    xmlWriterSettings.Encoding = RunTime.DefaultEncoding;
                };

                // Disposing the stream and writer closes the root element; records written before
                // an exception stay in the file.
                using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
                    {
                        xmlWriter.WriteStartElement(xmlTypeAttribute.TypeName);

                        // These namespace declarations on the root match what XmlSerializer would
                        // emit for the full list.
                        xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                        xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                        xmlSerializer = new XmlSerializer(typeof(PVXObject));

                        ListOfPVXObject records2;

                        do
                        {
                            // Update progress
                            if (Progress.Cancelled)
                            {
                                LastResult = ResultCode.Cancelled;
                                break;
                            }

                            // Waits out the configured delay measured from the previous call; the
                            // first call has no previous time.
                            PeoplevoxApiHelper.HandleApiCallDelay(ApiCallDelay, lastApiCall);

                            // Request
                            searchResponse = GetResponse(itemsPerPage, ++pageNo, search, filter);

                            //Record time of last API call
                            lastApiCall = DateTime.Now;

                            // Check response
                            if (searchResponse.ResponseId != 0)
                                throw new Exception(searchResponse.Detail);

                            // Convert detail into our object
                            records2 = !string.IsNullOrEmpty(searchResponse.Detail)
                                ? _serializeHelper.Serialize<PVXObject, ListOfPVXObject>(searchResponse.Detail)
                                : new ListOfPVXObject();

                            // Gets subclasses for records
                            if (records2.Count > 0)
                                GetSubClasses(records2);

                            // Record records
                            records.AddRange(records2);

                            // If we're off to write some records!
                            foreach (PVXObject record in records2)
                            {
                                // Serialize this object and write to file
                                SerializeRecord(record, xmlWriter);

                                // Insert guid/index
                                RunTime.Truth.InsertRecord(record, GetInternalId(record), GetExternalId(record));

                                // For example, 250 of 1000 received gives 25 percent. A TotalCount
                                // of zero makes the float division infinite, and the cast result
                                // is then unreliable.
                                uint percentComplete = (uint)(((float)records.Count / (float)searchResponse.TotalCount) * 100.0f);

                                Progress.Update((int)percentComplete);
                            }

                            // If we didn't have as many records as the number we're supposed to, don't request again. 
                        } while (records2.Count == itemsPerPage);
                    }
                }
            }
            finally
            {
                if (xmlSerializer != null)
                    xmlSerializer = null;
            }

            // Fewer records than the reported total, for example from cancellation or a capped
            // page size, is logged only as a warning.
            if (searchResponse?.TotalCount > records?.Count)
                Log.Warning($"Expected total from Peoplevox {searchResponse.TotalCount}, amount received {records.Count}.");

            // OutCount reports the total the service claimed, not the number of records actually
            // written.
            OutCount = searchResponse != null ? searchResponse.TotalCount : 0;

            Log.Debug($"Exported {OutCount} records from Peoplevox to {OutputFile}", LogLevelEnum.Task);

            // Runs after the file is closed, with every record received in order, so derived tasks
            // can use the last one.
            TidyUpSettings(records);
        }

        /// <summary>
        /// Serializes the record and writes it to the output.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="xmlWriter"></param>
        private void SerializeRecord(PVXObject record, XmlWriter xmlWriter)
        {
            MemoryStream memoryStream = null;
            XmlWriter bufferWriter = null;

            try
            {
                // Write to a memory stream first, to prevent corruption to the underlying file if an exception crops up.
                memoryStream = new MemoryStream();

                // The record is first serialized into a throwaway buffer so encoding errors
                // surface and are logged before anything reaches the real file.
                bufferWriter = XmlWriter.Create(memoryStream, new XmlWriterSettings() { CloseOutput = true, Indent = true });

                try
                {
                    // Throws exceptions on badly encoded characters.
                    xmlSerializer.Serialize(bufferWriter, record);
                }
                catch (Exception exc)
                {
                    Log.Error(exc);
                }

                // Write to the actual file.
                xmlSerializer.Serialize(xmlWriter, record);
            }
            catch (Exception exc)
            {
                Log.Error(exc);
                throw;
            }
            finally
            {
                if (bufferWriter != null)
                {
                    bufferWriter.Close();
                    bufferWriter = null;
                }

                if (memoryStream != null)
                {
                    memoryStream.Close();
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the XmlTypeAttribute specified by the list class. This tells us the name of the main node. 
        /// </summary>
        /// <returns></returns>
        private XmlTypeAttribute GetXmlTypeAttribute()
        {
            // Returns null when the list class lacks XmlType; the caller turns that into a fatal
            // error.
            var attribute = typeof(ListOfPVXObject).GetCustomAttribute(typeof(XmlTypeAttribute));

            var xmlTypeAttribute = (XmlTypeAttribute)attribute;

            return xmlTypeAttribute;
        }

        #endregion
    }
}
