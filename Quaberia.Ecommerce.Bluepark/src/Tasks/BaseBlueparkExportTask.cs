/*
 * Pages through the Bluepark API and writes every returned record into one XML file.
 * RunBlueparkInternal opens the output file, writes an open list root, and asks for pages 1, 2, 3
 * and so on through GetRequest and GetQueryParameters. Each response goes to ProcessResponse,
 * which serializes the records one by one. The page count and total count are read once from the
 * first response's headers and then steer the loop. Paging state lives in PageNo, Pages and Total;
 * Initialise resets it before each run, and subclasses can add query parameters or per-record work
 * through the virtual hooks.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
    /// <summary>
    /// The base class used to represent a task that exports records from the Bluepark API.
    /// </summary>
    public abstract class BaseBlueparkExportTask<TBlueparkModel> : BaseBlueparkTask<TBlueparkModel>
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Bluepark Settings")]
        [DisplayName("Page Size")]
        [Description("You can limit the number of records returned per page.")]
        public QuaberiaObject PageSize { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue, Consts.API.Defaults.PageSize);

        /// <summary>
        /// Caps the value sent as "limit" at 100 whatever PageSize holds, so 250 gives 100 and 40
        /// gives 40; it is also the number of errors booked when a whole page fails.
        /// </summary>
        protected int Limit => PageSize > 100 ? 100 : PageSize;
        protected int PageNo { get; set; }
        /// <summary>
        /// Null until a response carries a readable page count; while it stays null the loop in
        /// RunBlueparkInternal stops after the first page.
        /// </summary>
        protected int? Pages { get; set; }
        private int? Total { get; set; }

        public BaseBlueparkExportTask(string fileName)
        {
            // A fileName of "products" gives a default output file of
            // "bluepark_export_products.xml".
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"bluepark_export_{fileName}.xml");
        }

        /// <summary>
        /// Base paging parameters for every page request; overrides call this and add their own
        /// entries, as the modified-since export does, so both keys must stay in the returned
        /// dictionary.
        /// </summary>
        protected virtual Dictionary<string, string> GetQueryParameters()
        {
            return new Dictionary<string, string>()
            {
                { "limit", $"{Limit}" },
                { "page", $"{PageNo}" }
            };
        }

        /// <summary>
        /// Builds a GET on Resource and copies each query parameter onto it, so the current PageNo
        /// and Limit are sent with every call.
        /// </summary>
        protected override RestRequest GetRequest()
        {
            var request = new RestRequest(method: Method.Get, resource: Resource);

            var parameters = GetQueryParameters();

            if (parameters != null)
                foreach(var parameter in parameters)
                    request.AddQueryParameter(parameter.Key, parameter.Value);

            return request;
        }

        /// <summary>
        /// Reads the total record count from the "X-Resource-Count" header, giving null when the
        /// header is missing or not an integer.
        /// </summary>
        protected virtual int? GetTotalCount(RestResponse<List<TBlueparkModel>> response)
        {
            return GetHeaderValueFromResponse(response: response, headerName: "X-Resource-Count");
        }

        protected int? GetTotalNumberOfPages(RestResponse<List<TBlueparkModel>> response)
        {
            return GetHeaderValueFromResponse(response: response, headerName: "X-Resource-Pages");
        }

        /// <summary>
        /// Clears the per-run paging state; the shared RunInternal calls this before
        /// RunBlueparkInternal, so Pages and Total are read afresh from the first response of each
        /// run.
        /// </summary>
        protected override void Initialise()
        {
            CurrentRecord = default(TBlueparkModel);

            PageNo = 0;
            Pages = null;
            Total = null;
        }

        /// <summary>
        /// Per-record hook run before a record is serialized; the modified-since export uses it to
        /// track the newest modified date.
        /// </summary>
        protected virtual void ProcessRecord()
        {
        }

        /// <summary>
        /// Writes each record of one page into the open list. A record that fails in ProcessRecord
        /// or in serialization is logged and counted in ErrorCount, and the loop moves on to the
        /// next record.
        /// </summary>
        protected virtual void ProcessResponse(RestResponse<List<TBlueparkModel>> response, XmlWriter xmlWriter)
        {
            if (response != null && response.Data != null)
            {
                for (int i = 0; i < response.Data.Count; i++)
                {
                    // Checked before each record, so a cancel can stop partway through a page.
                    if (Parent.Progress.Cancelled)
                        break;

                    CurrentRecord = response.Data[i];

                    try
                    {
                        ProcessRecord();

                        XmlSerializer.Serialize(xmlWriter, CurrentRecord);

                        OutCount++;
                    }
                    catch(Exception ex)
                    {
                        Parent.Log.Error($"There was an error processing the {GetFriendlyTypeName()} record '{GetFriendlyIdentifier()}': {ex.Message}\n\n{ex.StackTrace}");

                        ErrorCount++;
                    }
                    finally
                    {
                        // Progress within the current page: with 4 records it reports 0, 25, 50
                        // and 75 percent.
                        Parent.Progress.Update((int)(((float)i / (float)response.Data.Count) * 100));
                    }
                }
            }
            else if(response.StatusCode == HttpStatusCode.NotModified || response.StatusCode == HttpStatusCode.NotFound)
            {
                // An empty page with a 304 or 404 status sets the page count to zero. Because
                // Pages is then no longer null, the header is not read and the paging loop ends.
                Pages = 0;
            }
        }

        /// <summary>
        /// Turns a list, a text value or a file setting into a list of IDs; any other object type
        /// gives an empty list, valid false and an error message.
        /// </summary>
        protected (bool valid, List<string> idList, string errorMessage) GetIDListFromQuaberiaObject(QuaberiaObject quaberiaObject)
        {
            var validationOK = quaberiaObject.Type == QuaberiaObjectType.ListValue || quaberiaObject.Type == QuaberiaObjectType.StaticValue || quaberiaObject.Type == QuaberiaObjectType.FileValue;

            var idList = new List<string>();

            var errorMessage = validationOK ? "" : "The Order IDs task setting must be a type of list, text or script or file.";

            if (quaberiaObject.Type == QuaberiaObjectType.ListValue)
            {
                idList = quaberiaObject;
            }
            else if (quaberiaObject.Type == QuaberiaObjectType.StaticValue || quaberiaObject.Type == QuaberiaObjectType.FileValue)
            {
                var value = QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true);

                var text = "";

                // A rooted path is read as a file holding the IDs; any other value is taken as the
                // ID text itself.
                if (Path.IsPathRooted(value))
                {
                    text = File.ReadAllText(value);
                }
                else
                {
                    text = value;
                }

                // Splits on commas only, with no trimming, so "12, 13" gives "12" and " 13".
                var splitValues = text.Split(new char[] { ',' });

                // An empty first element leaves the list empty, so an empty string gives no IDs
                // rather than one blank ID.
                if (splitValues.Length > 0 && splitValues[0].Length > 0)
                    idList = splitValues.ToList();
            }

            return (valid: validationOK, idList: idList, errorMessage: errorMessage);
        }

        /// <summary>
        /// Drives the paging loop inside one XML writer, so all pages land under a single root
        /// element.
        /// </summary>
        protected override QuaberiaObject RunBlueparkInternal()
        {
            PageNo = 0;

            // Writes the capped size back into the PageSize setting, so the lowered value is kept
            // and logged only once.
            if (PageSize > 100)
            {
                Parent.Log.Debug($"The maximum amount of records returned per page is {100}. The task has automatically reduced this value.");
                PageSize = 100;
            }

            Parent.Progress.Update(0);

            using (var stream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = XmlWriter.Create(stream, XmlWriterSettings))
            {
                WriteStartList(xmlWriter);

                // Runs once before any count is known, then while pages remain. With Pages = 3,
                // PageNo goes 1, 2, 3, and after page 3 the test 3 > 3 ends the loop.
                while (PageNo == 0 || (Pages.HasValue && Pages.Value > PageNo))
                {
                    if (Parent.Progress.Cancelled)
                        break;

                    // Incremented before the request, so the first call asks for page 1.
                    PageNo++;

                    try
                    {
                        var request = GetRequest();

                        var response = Client.Execute<List<TBlueparkModel>>(request);

                        ProcessResponse(response, xmlWriter);

                        // Read only from the first response that carries the header; later pages
                        // do not change it.
                        if (Pages == null)
                            Pages = GetTotalNumberOfPages(response);

                        if (Total == null)
                        {
                            // The header total becomes InCount, since the records are counted as
                            // they arrive rather than read in up front.
                            Total = GetTotalCount(response);

                            if (Total.HasValue)
                                InCount = Total.Value;
                        }
                    }
                    catch(Exception ex)
                    {
                        Parent.Log.Error($"There was a problem getting the page #{PageNo} from the {"Bluepark"} API: {ex.Message}\n\n{ex.StackTrace}");

                        // A failed page counts as Limit errors, because the records on it were
                        // never seen. If the first page fails, Pages stays null and the loop ends.
                        ErrorCount+= Limit;
                    }
                }

                // No page count after the loop means only the first page was asked for.
                if (!Pages.HasValue)
                    Parent.Log.Error($"There was a problem getting the page count from the Bluepark API.");

                // Closes the root element left open by WriteStartList before the writer is
                // disposed.
                xmlWriter.WriteEndDocument();
            }

            // A run that ends without a cancel is a success only if at least one record was
            // written.
            LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : (OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed);

            return OutputFile.ToTaskReturnFile();
        }
    }
}
