/*
 * Exports tracking data for a list of tracking numbers to an XML file. The numbers come from a
 * list value or a comma-separated string and are sent to the API in batches of 20, and each
 * returned shipment becomes one Shipment element. A failed batch is handled inside the loop: a 404
 * API error is split into not-found records plus a retry of the remaining numbers, and any other
 * non-connection failure marks every number in the batch as an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using RestSharp.Extensions;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DhlExpress.Model;
using Quaberia.SAAS.DhlExpress.Model.TrackingResponse;
using Quaberia.SAAS.DhlExpress.Objects;
using Error = Quaberia.SAAS.DhlExpress.Model.Error;

namespace Quaberia.SAAS.DhlExpress.Tasks
{
    [Serializable]
    [Task("Export Tracking Info", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/dhl-express/export-tracking-info.html")]
    public class ExportTrackingInfo : BaseDhlExpressTask
    {
        #region Properties

        /// <summary>
        /// May hold a list value or text; GetTrackingNumbers handles both.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Shipment Tracking Numbers")]
        [Description("The comma separated list of shipment tracking numbers to fetch from DHL Express.")]
        public QuaberiaObject ShipmentTrackingNumbers { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        #region Constructors

        public ExportTrackingInfo()
        {
            Name = "Export Tracking Info";
            ShipmentTrackingNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dhl_express_export_{"tracking_info"}.xml");
        }

        #endregion
        
        #region Task Members

        protected override QuaberiaObject RunDhlExpressInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var shipmentTrackingNumbers = GetTrackingNumbers();
            // InCount counts tracking numbers, while OutCount and ErrorCount count the shipments
            // written, so the totals need not add up to InCount.
            InCount = shipmentTrackingNumbers.Count;
            
            var xmlSerializer = new XmlSerializer(typeof(Shipment));
            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };
            
            using (var outputFileStream = OutputFile.OpenWrite("Output File"))
            {
                using (var xmlWriter = XmlWriter.Create(outputFileStream, xmlWriterSettings))
                {
                    WriteStartList(xmlWriter, typeof(Shipment));
                    var pos = 0;

                    while (!progress.Cancelled && pos < shipmentTrackingNumbers.Count)
                    {
                        // Get the next batch of tracking numbers to process
                        var currentPageOfShipmentTrackingNumbers = shipmentTrackingNumbers.Skip(pos).Take(20).ToList();
                        
                        // Example: with 45 numbers, the batches cover positions 1 to 20, 21 to 40
                        // and 41 to 45. ToList copies each batch, so later removals from it leave
                        // the full list untouched.
                        log.Debug($"Exporting tracking info for the tracking numbers at positions {pos + 1} to {pos + currentPageOfShipmentTrackingNumbers.Count()}");

                        // pos moves past the batch before the call, so this loop never sends a
                        // failed batch again.
                        pos += currentPageOfShipmentTrackingNumbers.Count();

                        TrackingResponse response = null;

                        try
                        {
                            // Call the API
                            response = Client.Tracking.TrackShipments(currentPageOfShipmentTrackingNumbers);
                        }
                        catch (ConnectionException)
                        {
                            // Allow connection exceptions to bubble up as these can not be handled at a record level. 
                            throw;
                        }
                        catch (DhlExpressApiException apiEx)
                        {
                            // API errors go through ProcessApiException, which can pick out
                            // not-found numbers; any other failure marks every number in the
                            // batch.
                            response = ProcessApiException(apiEx, currentPageOfShipmentTrackingNumbers);
                        }
                        catch (Exception ex)
                        {
                            response = ProcessException(ex, currentPageOfShipmentTrackingNumbers);
                        }

                        // Serialize the results and add the totals to the totals of the task to display on the RunningTask screen.
                        if (response?.Shipments != null)
                        {
                            foreach (Shipment shipment in response.Shipments)
                            {
                                // ImportShipments stores records of the create-shipment Shipment
                                // type through InsertRecord. This lookup passes a new instance of
                                // that type, together with the shipment's InternalId and the
                                // parent id.
                                shipment.ExternalId = RunTime.Truth.GetExternalId(new Model.CreateShipmentRequest.Shipment(), shipment.InternalId, Parent.Id);
                                xmlSerializer.Serialize(xmlWriter, shipment);

                                // A shipment counts as an error whenever it carries any Errors,
                                // which includes every record built by the two exception helpers.
                                if (!shipment.ShouldSerializeErrors())
                                {
                                    OutCount++;
                                }
                                else
                                {
                                    ErrorCount++;
                                }
                            }
                        }

                        // Example: after the first batch of 45 numbers, pos is 20, and 20 / 45 *
                        // 100 = 44.4 is truncated to 44.
                        progress.Update((int)(((double)pos / (double)InCount) * 100));
                    }
                    
                    xmlWriter.WriteEndElement();
                }
            }
                        
            // Cancelled takes precedence; otherwise Success needs at least one shipment without
            // errors.
            if (!progress.Cancelled)
            {
                LastResult = OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            return OutputFile.ToTaskReturnFile();
        }

        #endregion
        
        #region Helper Methods

        /// <summary>
        /// Example: the text "A1,,B2," gives ["A1", "B2"] because empty entries are dropped.
        /// Entries are not trimmed, so "A1, B2" keeps a leading space on the second number.
        /// </summary>
        private List<string> GetTrackingNumbers()
        {
            List<string> shipmentTrackingNumbers;

            if (ShipmentTrackingNumbers.Type == QuaberiaObjectType.ListValue)
            {
                shipmentTrackingNumbers = (List<string>)ShipmentTrackingNumbers;
            }
            else
            {
                shipmentTrackingNumbers = ((string)ShipmentTrackingNumbers).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }

            return shipmentTrackingNumbers;
        }

        /// <summary>
        /// Handles only a 404 that has additional details. Each detail matching the not-found
        /// pattern removes that number from the page and adds an error-only record for it, and then
        /// the rest of the page is requested once more. Example: for page [A, B, C] with a
        /// not-found detail for B, B gets an error record and A and C are retried. If nothing
        /// matches, the result holds no shipments and no retry is made.
        /// </summary>
        private TrackingResponse ProcessApiException(DhlExpressApiException ex, List<string> page)
        {
            var response = new TrackingResponse
            {
                Shipments = new List<Shipment>()
            };
            
            if (ex.ApiResponse.Status == "404")
            {
                if (ex.ApiResponse.AdditionalDetails?.Count > 0)
                {
                    // One or more of the tracking numbers requested could not be found. 
                    // Work out which tracking numbers were not found. 
                    var regex = new System.Text.RegularExpressions.Regex("(?i)No Shipments Found for shipmentTrackingNumber ([\\w]+)");

                    // The pattern is case-insensitive and captures the run of letters, digits and
                    // underscores after the phrase as the missing number.
                    foreach (var additionalDetail in ex.ApiResponse.AdditionalDetails)
                    {
                        var match = regex.Match(additionalDetail);

                        if (match.Success && match.Groups.Count > 1)
                        {
                            var notFoundTrackingNumber = match.Groups[1].Value;

                            // The page is changed in place, so afterwards it holds only the
                            // numbers still to be retried.
                            page.Remove(notFoundTrackingNumber);
                            Parent.Log.Error(additionalDetail);

                            var shipment = new Shipment { ShipmentTrackingNumber = notFoundTrackingNumber };
                            shipment.Errors.Add(new Error { Code = "Not Found", Message = additionalDetail });
                            response.Shipments.Add(shipment);
                        }
                    }
                }
            }

            // Retry the remaining tracking numbers
            if (response.Shipments.Count > 0 && page.Count > 0)
            {
                Parent.Log.Debug($"Retrying the request for tracking numbers {String.Join(", ", page)}");
                
                // The retry catches every exception, including connection errors, and turns it
                // into error records for all remaining numbers; no further retry follows.
                try
                {
                    TrackingResponse remainder = Client.Tracking.TrackShipments(page);
                    response.Shipments.AddRange(remainder.Shipments);
                }
                catch (Exception retryEx)
                {
                    TrackingResponse remainder = ProcessException(retryEx, page);
                    response.Shipments.AddRange(remainder.Shipments);
                }
            }

            return response;
        }
        
        /// <summary>
        /// Logs the failure once for the batch, then builds one error-only record per number, each
        /// carrying the full exception text with code Error.
        /// </summary>
        private TrackingResponse ProcessException(Exception ex, List<string> page)
        {
            var response = new TrackingResponse()
            {
                Shipments = new List<Shipment>()
            };
            
            Parent.Log.Error($"Unable to export tracking info for the tracking numbers {String.Join(", ", page)}", ex);

            foreach (var shipmentTrackingNumber in page)
            {
                var shipment = new Shipment { ShipmentTrackingNumber = shipmentTrackingNumber };
                shipment.Errors.Add(new Error { Code = "Error", Message = ex.ToString() });
                response.Shipments.Add(shipment);
            }

            return response;
        }

        #endregion
    }
}
