/*
 * Exports the shop's customer list from EKM to an XML file as a workflow task. RunInternal
 * resolves the connection through GetCredentials and posts one Get Customers SOAP request. With
 * Details on, it hands the summary response to GetDetails, which checks it and then fetches each
 * customer separately into one merged document. Otherwise it checks the summary itself and writes
 * the raw response unchanged. LastResult records the outcome, and on success the configured output
 * file is returned to the workflow.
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
    [Task(Consts.Task.ExportCustomers, Categories.Workflow)]
    [HelpLink(Consts.HelpLink.ExportCustomers)]
    public class DownloadCustomers : EkmBase
    {
        /// <summary>
        /// Gets or sets the output file containing the data returned from EKM.
        /// The contents of the file will be the SOAP data.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName(Consts.Setting.OutputFile)]
        [Description(Consts.Setting.OutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When true, which is the constructor default, every customer ID in the summary triggers
        /// its own SOAP request, so run time grows with the number of customers.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName(Consts.Setting.CustomerDetails)]
        [Description(Consts.Setting.CustomerDetailsDescription)]
        public bool Details { get; set; }

        public DownloadCustomers()
        {
            this.Name = Consts.Task.ExportCustomers;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ekm_export_customers.xml");
            Details = true;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Progress
            progress.Update(0);

            try
            {
                // GetCredentials fills Login from the selected connection, so it must run before
                // any request is built, because each SoapRequestBuilder below copies this Login.
                if (this.GetCredentials() == true)
                {
                    //Request all customers from EKM
                    SoapRequestBuilder requestParams = new SoapRequestBuilder();
                    requestParams.Login = Login;
                    requestParams.Type = RequestType.Get;
                    requestParams.Entity = EntityType.Customers;
                    WebResponse resp = EkmBase.SendSoapRequest(requestParams);
                    //Check response is valid and write to the output
                    StreamReader reader = new StreamReader(resp.GetResponseStream());
                    string rawResponse = reader.ReadToEnd();
                    // The whole response body is read into rawResponse before the response is
                    // closed, so both branches below work from the string rather than the network
                    // stream.
                    resp.Close();

                    //If Details is true, request details for each customer
                    if (this.Details)
                    {
                        SoapRequestBuilder detailsParams = new SoapRequestBuilder();
                        detailsParams.Login = Login;
                        detailsParams.Type = RequestType.Get;
                        detailsParams.Entity = EntityType.Customer;
                        // GetDetails opens the output file itself and runs RequestSuccessful on
                        // the summary, returning Fail, SuccessNoData, Cancelled or Success, and
                        // that code becomes LastResult directly.
                        LastResult = GetDetails(rawResponse, detailsParams, OutputFile, log, progress);
                    }                                            
                    else //Just write the contents of GetCustomers result to file
                    {
                        string message;
                        if (this.RequestSuccessful(requestParams, rawResponse, out message))
                        {
                            using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
                            {
                                WriteToStream(rawResponse, stream);
                            }
                            log.Debug("Customer download to '" + (string)OutputFile + "' succeeded");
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

                    return OutputFile.ToTaskReturnFile();
                }
                else
                {
                    // A missing or incomplete connection ends as Cancelled rather than Fail, and
                    // GetCredentials has already logged which of the two it was.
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
