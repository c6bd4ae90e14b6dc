/*
 * Fetches the stock level of one product from EKM and writes the SOAP response to an XML file.
 * RunInternal rejects an empty product code before touching the connection. It then sends a single
 * Get ProductStock request keyed by that code and checks the response with RequestSuccessful
 * before writing the file.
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
    [Task(Consts.Task.ExportStockLevels, Categories.Workflow)]
    public class DownloadStock : EkmBase
    {
        [Category("Export Settings")]
        [DisplayName(Consts.Setting.ProductCode)]
        [Description("The product code of the product to get the stock level of.")]
        public QuaberiaObject ProductCode { get; set; }


        [Category("File Settings")]
        [DisplayName(Consts.Setting.OutputFile)]
        [Description(Consts.Setting.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        public DownloadStock()
        {
            this.Name = Consts.Task.ExportStockLevels;
            ProductCode = (QuaberiaObject)0;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ekm_export_stock_level.xml");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Progress
            progress.Update(0);

            try
            {
                // Checked before GetCredentials, so a missing code fails without any request being
                // sent and without any connection error being logged.
                if (String.IsNullOrEmpty((string)ProductCode))
                {
                    log.Error("No product code was specified");
                    LastResult = ResultCode.Fail;
                    return new QuaberiaObject();
                }
                if (this.GetCredentials() == true)
                {
                    SoapRequestBuilder requestParams = new SoapRequestBuilder();
                    requestParams.Login = Login;
                    // For the ProductStock entity, BuildRequestXml sends Id as the ProductCode
                    // element, with XML special characters escaped.
                    requestParams.Id = (string)ProductCode;
                    requestParams.Type = RequestType.Get;
                    requestParams.Entity = EntityType.ProductStock;

                    WebResponse resp = EkmBase.SendSoapRequest(requestParams);
                    //Check response is valid and write to the output
                    StreamReader reader = new StreamReader(resp.GetResponseStream());
                    string rawResponse = reader.ReadToEnd();
                    resp.Close();
                    string message;
                    // RequestSuccessful also returns true when EKM answers Product Not Found,
                    // after logging a warning, so the response is still written to the file in
                    // that case.
                    if (this.RequestSuccessful(requestParams, rawResponse, out message))
                    {
                        using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
                        {
                            WriteToStream(rawResponse, stream);
                        }
                        log.Debug("Stock download for ProductCode=" + requestParams.Id + " succeeded");
                        LastResult = ResultCode.Success;
                        progress.Complete();
                        return OutputFile.ToTaskReturnFile();
                    }
                    else
                    {
                        log.Error(message);
                        LastResult = ResultCode.Fail;
                        // An EKM error leaves the output file untouched and returns an empty
                        // object. The logged message carries EKM's error text, or the invalid-key
                        // notice issued after the stored API key variable is removed.
                        return new QuaberiaObject();
                    }
                }
                else
                {
                    LastResult = ResultCode.Cancelled;
                    return new QuaberiaObject();
                }
            }
            catch (Exception e)
            {
                // Any exception from the request, the response parsing or the file write lands
                // here and is reported as Fail.
                Console.WriteLine(e.StackTrace);
                log.Error(e);
                LastResult = ResultCode.Fail;
                return new QuaberiaObject();
            }
        }
    }
}
