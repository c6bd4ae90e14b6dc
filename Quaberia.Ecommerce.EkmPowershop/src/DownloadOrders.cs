/*
 * Exports orders from EKM to an XML file and keeps a start date so that repeated runs fetch only
 * orders updated since the previous export. RunInternal builds one Get Orders SOAP request,
 * optionally filtered by start date and status, and reads the whole response. It extracts the Date
 * that EKM returns before branching. With Details on, GetDetails fetches each order separately
 * into one merged document; otherwise the raw summary is validated and written as is. DownloadFrom
 * is replaced with the returned Date, in local time, only after a successful run that returned
 * data, so the next run starts from there.
 */
using Quaberia.Core.Attributes;
using Categories = Quaberia.Core.Consts.TaskType;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Xml.XPath;

namespace Quaberia.Ecommerce.EkmPowershop
{
    [Serializable]
    [Task(Consts.Task.ExportOrders, Categories.Workflow)]
    [HelpLink(Consts.HelpLink.ExportOrders)]
    public class DownloadOrders : EkmBase
    {
        /// <summary>
        /// When true the start date is not sent and every order is requested, but DownloadFrom is
        /// still advanced after a successful run that returned data.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName(Consts.Setting.DownloadAll)]
        [Description(Consts.Setting.DownloadAllDescription)]
        public bool DownloadAll { get; set; }

        /// <summary>
        /// Held in local time; it is converted to UTC for the request and overwritten with EKM's
        /// returned Date after each successful export that returned data.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName(Consts.Setting.DownloadFrom)]
        [Description(Consts.Setting.DownloadFromDescription)]
        public DateTime DownloadFrom { get; set; }

        /// <summary>
        /// Gets or sets the output file containing the data returned from EKM.
        /// The contents of the file will be the SOAP data.
        /// </summary>
        [Category("File Settings")]
        [DisplayName(Consts.Setting.OutputFile)]
        [Description(Consts.Setting.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName(Consts.Setting.OrderDetails)]
        [Description(Consts.Setting.OrderDetailsDescription)]
        public bool Details { get; set; }

        [Category("Export Settings")]
        [DisplayName(Consts.Setting.OrderStatus)]
        [Description(Consts.Setting.OrderStatusDescription)]
        public QuaberiaObject OrderStatus { get; set; }

        public DownloadOrders()
        {
            this.Name = Consts.Task.ExportOrders;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ekm_export_orders.xml");
            Details = true;
            DownloadAll = false;
            DownloadFrom = DateTime.Now;
            OrderStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Progress
            progress.Update(0);

            try
            {
                if (this.GetCredentials() == true)
                {
                    // ConvertTimeToUtc treats a Local or Unspecified DateTime as local time, and
                    // BuildRequestXml later sends this UTC value as yyyy-MM-ddTHH:mm:ss with no
                    // zone marker.
                    DateTime downloadFrom = TimeZoneInfo.ConvertTimeToUtc(DownloadFrom);

                    //Get orders from EKM
                    SoapRequestBuilder requestParams = new SoapRequestBuilder();
                    requestParams.Login = Login;
                    if (DownloadAll)
                    {
                        // DateTime.MinValue is the builder's marker for no date, so
                        // BuildRequestXml omits the FromDate element entirely.
                        requestParams.FromDate = DateTime.MinValue;
                    }
                    else
                    {
                        requestParams.FromDate = downloadFrom;
                    }
                    requestParams.Type = RequestType.Get;
                    requestParams.Entity = EntityType.Orders;
                    // The status is copied only when HasValue reports content, and BuildRequestXml
                    // adds a Status element only for a non-empty string, so an unset status sends
                    // no filter.
                    if (OrderStatus.HasValue)
                    {
                        requestParams.OrderStatus = (string)OrderStatus;
                    }
                    WebResponse resp = EkmBase.SendSoapRequest(requestParams);
                    //Check response is valid and write to the output
                    StreamReader reader = new StreamReader(resp.GetResponseStream());
                    string rawResponse = reader.ReadToEnd();
                    resp.Close();
                    // Taken from the summary response here, before either branch;
                    // ReadDateFromRawResponse returns null when the Date element is missing or
                    // unparseable, and marks zone-less values as Local.
                    DateTime? newDownloadFrom = ReadDateFromRawResponse(rawResponse, EntityType.Orders);

                    //If Details is true, request details for each order
                    if (this.Details)
                    {
                        SoapRequestBuilder detailsParams = new SoapRequestBuilder();
                        detailsParams.Login = Login;
                        detailsParams.Type = RequestType.Get;
                        detailsParams.Entity = EntityType.Order;
                        LastResult = GetDetails(rawResponse, detailsParams, OutputFile, log, progress);
                    }
                    else //Just write the contents of GetOrders result to file
                    {
                        string message;
                        if (this.RequestSuccessful(requestParams, rawResponse, out message))
                        {
                            using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
                            {
                                WriteToStream(rawResponse, stream);
                            }
                            XPathNavigator nav = new XPathDocument(new StringReader(rawResponse)).CreateNavigator();
                            // Counts OrderID elements in the summary so that OutCount reflects the
                            // orders written; in the detail branch GetDetails keeps the counts
                            // instead.
                            OutCount = nav.Select("//ekm:OrderID", GetNamespaceManager(nav)).Count;
                            log.Debug("Order export to '" + (string)OutputFile + "' succeeded");
                            LastResult = ResultCode.Success;
                        }
                        else
                        {
                            log.Error(message);
                            LastResult = ResultCode.Fail;
                            return new QuaberiaObject();
                        }
                    }

                    progress.Complete();

                    //If request and download both successful, save the date returned by EKM as the next export date.
                    if ((LastResult.Success()) && (LastResult != ResultCode.SuccessNoData) && newDownloadFrom != null)
                    {
                        // This runs only for a success with data, so an empty result leaves the
                        // start date unchanged and the same range is requested next time; any
                        // value not already Local is treated as UTC and converted, and a Local
                        // value is kept as is.
                        if (newDownloadFrom.Value.Kind != DateTimeKind.Local)
                        {
                            DownloadFrom = TimeZoneInfo.ConvertTimeFromUtc(newDownloadFrom.Value, TimeZoneInfo.Local);
                        }
                        else
                        {
                            DownloadFrom = newDownloadFrom.Value;
                        }
                    }

                    return OutputFile.ToTaskReturnFile();
                }
                else
                {
                    LastResult = ResultCode.Cancelled;
                    return new QuaberiaObject();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                log.Error(e);
                progress.Complete();
                LastResult = ResultCode.Fail;
                return new QuaberiaObject();
            }
        }
    }
}
