/*
 * Downloads DPD labels for one or more shipment IDs and writes each label to a file in the output
 * directory. The IDs come from ShipmentID, either as a list or as a comma-separated string. For
 * each ID, a GET on the shipment's label path is sent with an Accept header that matches
 * LabelFormat. Replies that fail at transport level, come back empty with a non-OK status, or
 * carry a JSON error are logged and counted in ErrorCount, and the loop moves on. All other
 * replies are saved as text, or converted from HTML to PDF, and counted in OutCount.
 */
using RestSharp;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DPD.APIClient.Objects;
using Quaberia.SAAS.DPD.Enums;
using System.IO; 
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Reflection.Emit;
using System.Net;
using SelectPdf;

namespace Quaberia.SAAS.DPD.Tasks
{
    [TaskAttribute("Export Labels", "Workflow")]
    public class ExportLabels : BaseDPDTask
    {
        [Category("Directory Settings")]
        [DisplayName("Output Directory")]
        [Description("Output your DPD labels to this directory.")]
        public QuaberiaObject OutputDirectory { get; set; }

        [Category("DPD Settings")]
        [DisplayName("Format")]
        [Description("Print the label from DPD in one of the following formats.")]
        public LabelFormatEnum LabelFormat { get; set; }

        [Category("DPD Settings")]
        [DisplayName("Shipment IDs")]
        [Description("Required. Please provide valid DPD shipment ids.")]
        public QuaberiaObject ShipmentID { get; set; }

        public ExportLabels()
            : base()
        {
            OutputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, "Labels");
            LabelFormat = LabelFormatEnum.HTML;
            ShipmentID = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Name = "Export Labels";
        }

        protected override QuaberiaObject RunDPDInternal()
        {

            Progress.Update(0);


            string referenceList = (string)ShipmentID;

            string[] shipmentIDList;
            if (ShipmentID.Type == QuaberiaObjectType.ListValue)
            {
                shipmentIDList = ((List<string>)ShipmentID).ToArray();
            }
            else
            {
                // A string such as '123,456' gives the IDs '123' and '456'. The pieces aren't
                // trimmed, so '123, 456' keeps the space in the second ID and in its file name. A
                // null or empty string leaves the list null.
                shipmentIDList = !string.IsNullOrEmpty(referenceList) ? referenceList.ToString().Split(',') : null;
            }

            if (shipmentIDList == null)
            {
               // The base task catches this, logs it and marks the run as Fail.
               throw new Exception($"You must provide at least one Shipment ID.");


            }

            // InCount is the number of IDs given; a string such as 'a,,b' counts 3, one of them
            // empty.
            InCount = shipmentIDList.Count();

            foreach (string shipmentID in shipmentIDList)
            {
                // The HTML name is the default; the switch below swaps in another extension for
                // the other formats.
                string filename = Path.Combine((string)OutputDirectory, "dpd_export_" + shipmentID + "_label.html");

                DPDRestRequest request = new DPDRestRequest();

                switch (LabelFormat)
                {
                    case (LabelFormatEnum.Citizen):

                        request.AddHeader("Accept", "text/vnd.citizen-clp");
                        filename = Path.Combine((string)OutputDirectory, "dpd_export_" + shipmentID + "_label.prn");
                        break;
                    case (LabelFormatEnum.Eltron):
                        request.AddHeader("Accept", "text/vnd.eltron-epl");
                        filename = Path.Combine((string)OutputDirectory, "dpd_export_" + shipmentID + "_label.epl");
                        break;

                    // DPD is asked for HTML here too; the PDF is made locally from that HTML after
                    // the download.
                    case (LabelFormatEnum.PDF):
                        request.AddHeader("Accept", "text/html");
                        filename = Path.Combine((string)OutputDirectory, "dpd_export_" + shipmentID + "_label.pdf");
                        break;
                    default:
                        request.AddHeader("Accept", "text/html");
                        break;
                }

                request.Method = Method.Get;
                request.Resource = $"shipping/shipment/{shipmentID}/label";

                RestResponse response = Client.Execute(request);

                // This branch needs all three conditions: a non-OK status, an empty body and no
                // transport exception. A non-OK reply that has a body goes on to the JSON check,
                // or is written out as a label.
                if (response.StatusCode != HttpStatusCode.OK && string.IsNullOrEmpty(response.Content) && response.ErrorException == null)
                {
                    Log.Error($"There was an error exporting the label for shipment ID '{shipmentID}': {response.Content}");
                    ErrorCount++;
                    continue;
                }

                // Failures that RestSharp records on the response instead of throwing are logged
                // together with their exception.
                if (response.ErrorException != null)
                {
                    Log.Error($"There was an error exporting the label for shipment ID '{shipmentID}': {response.ErrorMessage}", response.ErrorException);
                    ErrorCount++;
                    continue;
                }

                // Only a JSON body is read for errors; a label in the format asked is written below.
                JToken responseContent = response.ContentType?.Contains("json") == true ? JToken.Parse(response.Content) : null;
                if (responseContent?["error"] != null)
                {
                    // When 'error' is an array, only its first entry's errorMessage is logged; any
                    // other shape logs the whole body.
                    if (responseContent["error"] is JArray)
                    {
                        JArray errors = (JArray)responseContent["error"];
                        Log.Error($"There was an error exporting the label for shipment ID '{shipmentID}': {errors[0]["errorMessage"]}");
                        ErrorCount++;
                    }
                    else
                    {
                        Log.Error($"There was an error exporting the label for shipment ID '{shipmentID}': {response.Content}");
                        ErrorCount++;
                    }
                    continue;
                }

                switch (LabelFormat)
                {
                    case LabelFormatEnum.PDF:
                        HtmlToPdf converter = new HtmlToPdf();
                        converter.Options.PdfPageSize = PdfPageSize.A4;
                        converter.Options.PdfPageOrientation = PdfPageOrientation.Landscape;
                        converter.Options.ScaleImages = true;
                        converter.Options.AutoFitHeight = HtmlToPdfPageFitMode.AutoFit;
                        converter.Options.AutoFitWidth = HtmlToPdfPageFitMode.AutoFit;
                        // The page is A4 landscape, with the HTML scaled to fit both width and
                        // height.
                        var pdfDocument = converter.ConvertHtmlString(response.Content);
                        pdfDocument.Save(filename);
                        break;
                    default:
                        // Every non-PDF format writes the body text unchanged, replacing any
                        // existing file of the same name.
                        using (var outputStream = new StreamWriter(filename))
                        {
                            outputStream.Write(response.Content);
                        }
                        break;
                }

                // Counted only once a file has been written.
                OutCount++;
            }

             
                // The result depends only on cancellation and on InCount being above zero, so
                // failed labels still report Success.
                if (Progress.Cancelled && LastResult != ResultCode.Cancelled)
                {
                    LastResult = ResultCode.Cancelled;
                }
                else
                {
                    if (InCount > 0)
                    {
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.SuccessNoData;
                    }
                }

                     
            // The result's name, such as 'Success', is the task's return value.
            ResultCode result = LastResult;
            return (QuaberiaObject)result.ToString();
        }
    }
}
