using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Quaberia.Ecommerce.EkmPowershop
{
    /// <summary>
    /// Common base for the EKM tasks: resolving credentials, sending SOAP requests, reading
    /// responses and collecting per-record details.
    /// </summary>
    [Serializable]
    public abstract class EkmBase : Task, ILicense, IConvertableConnectionTask<EkmConnection>
    {
        /// <summary>
        /// Set by GetCredentials on each run and used by the tasks as the credentials for every
        /// request.
        /// </summary>
        protected EkmConnection Login { get; set; }

        [Category("Connection Settings")]
        [DisplayName("EKM Connection")]
        [Description("The connection to EKM")]
        [Editor(typeof(Core.Editors.ConnectionTypeEditor<EkmConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<EkmConnection> ConnectionPointer { get; set; }
        #region Constructor
        public EkmBase()
        {
            ConnectionPointer = new ConnectionPointer<EkmConnection>();
        }
        #endregion
        #region Private Methods
        ///<summary>
        ///Gets user credentails from the workflow variables
        ///</summary>
        private void GetCredentialsFromWorkflow()
        {
            Login = new EkmConnection();
            this.Login.Endpoint = Parent.Variables.Search(Consts.ENDPOINT);
            this.Login.ApiKey = Parent.Variables.Search(Consts.API_KEY);
        }

        private void SaveCredentialsToWorkflow()
        {
            this.Parent.Variables.Upsert(Consts.ENDPOINT, Login.Endpoint, false);
            // The API key is stored with the flag set to true and the endpoint with it set to
            // false, so only the key is marked differently.
            this.Parent.Variables.Upsert(Consts.API_KEY, Login.ApiKey, true);
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Gets user credentials from the user input or workflow connection
        /// </summary>
        /// <returns>True if user has valid credentials</returns>
        public bool GetCredentials()
        {
            bool success = false;

            // Credentials come only from the selected connection; the workflow variable methods
            // above are not called here.
            Login = ConnectionPointer.GetConnection(Parent.ConnectionService);

            if (Login != null)
            {
                success = Login.IsValid();

                if (!success)
                {
                    Parent.Log.Error("The connection to EKM is invalid. Please check that all the required information has been provided.");
                }
            }
            else
            {
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", Consts.Connector));
            }

            return success;
        }

        /// <summary>
        /// Test the given credentials to ensure they are valid.
        /// </summary>
        /// <param name="credentials">A <see cref="EkmConnection"/> object to test.</param>
        public static string TestCredentials(EkmConnection credentials)
        {
            //Test the connection with a request for a single order
            SoapRequestBuilder requestParams = new SoapRequestBuilder();
            requestParams.Login = credentials;
            requestParams.Type = RequestType.Get;
            requestParams.Entity = EntityType.Order;
            requestParams.Id = "0";
            var response = EkmBase.SendSoapRequest(requestParams);
            var doc = new XPathDocument(response.GetResponseStream());
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager nm = GetNamespaceManager(nav);

            XPathNavigator message = nav.SelectSingleNode("//ekm:Errors", nm);
            // SelectSingleNode returns null when there is no Errors element, and the IsNode check
            // does not guard against that.
            if (message.IsNode && message.Value == "Invalid API Key")
            {
                throw new Exception("The API key is not valid");
            }
            else
            {
                return "Login successful";
            }
        }

        /// <summary>
        /// Sends the request synchronously: it waits on the async handle before ending the call.
        /// Each call makes one HTTP POST to the connection endpoint.
        /// </summary>
        public static WebResponse SendSoapRequest(SoapRequestBuilder request)
        {
            string requestXml = request.BuildRequestXml();

            //Create Web request
            WebRequest webRequest = HttpWebRequest.Create(request.Login.Endpoint);
            webRequest.ContentType = "text/xml;charset=utf-8";
            // The length is the number of characters in the string, and the same count is used
            // when writing the encoded bytes, so both assume one byte per character.
            webRequest.ContentLength = requestXml.Length;
            webRequest.Method = "POST";
            Stream requestStream = webRequest.GetRequestStream();
            requestStream.Write(RunTime.DefaultEncoding.GetBytes(requestXml), 0, requestXml.Length);

            IAsyncResult webResponse = webRequest.BeginGetResponse(null, null);
            webResponse.AsyncWaitHandle.WaitOne();   //check if the request has been completed
            return webRequest.EndGetResponse(webResponse);  //get the response                       
        }

        /// <returns>TRUE if successful, FALSE otherwise.</returns>
        public bool RequestSuccessful(SoapRequestBuilder request, string response, out string message)
        {
            var stringXml = new StringReader(response);
            var doc = new XPathDocument(stringXml);
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager nm = GetNamespaceManager(nav);

            XPathNavigator nStatus = nav.SelectSingleNode("//ekm:Status", nm);
            if (nStatus.Value.ToLower() == "success")
            {
                message = "";
                this.LastResult = ResultCode.Success;
                return true;
            }
            else //Something has gone wrong
            {
                XPathNavigator nError = nav.SelectSingleNode("//ekm:Errors/ekm:string", nm);
                if (nError.IsNode && nError.Value == "Invalid API Key")
                {
                    message = "The API key is invalid. You will be prompted to login again the next time you run the workflow";
                    //Remove Credentials
                    Parent.Variables.RemoveAll(x => x.Key.Equals(Consts.API_KEY));
                }
                else if (nError.Value == "No data returned")
                {
                    //Not necessarily an error.
                    message = "";
                    this.LastResult = ResultCode.SuccessNoData;
                    return true;
                }
                else if (nError.Value == "Product Not Found")
                {
                    message = "";
                    this.LastResult = ResultCode.SuccessNoData;
                    _log.Warning(String.Format("No product with code '{0}' exists on EKM Powershop.", request.Id));
                    return true;
                }

                else
                {
                    message = "The EKM API returned the following error: " + nav.SelectSingleNode("//ekm:Errors/ekm:string", nm).Value;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the DateTime value from the "Date" tag in an EKM Soap response.
        /// </summary>
        /// <param name="responseStr">EKM SOAP response string</param>
        /// <param name="entityType">The entity that was requested.</param>
        /// <returns>A DateTime representing the "Date" value, a null datetime if parsing was not possible.</returns>
        protected DateTime? ReadDateFromRawResponse(String responseStr, EntityType entityType)
        {
            DateTime? newDateTime = null;

            StringReader reader = new StringReader(responseStr);
            var doc = new XPathDocument(reader);
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager nm = GetNamespaceManager(nav);
            XPathNavigator dateNav = nav.SelectSingleNode("//ekm:Get" + entityType.ToString() + "Result/ekm:Date", nm);
            DateTime dateTime;

            if (dateNav != null && DateTime.TryParse(dateNav.Value, out dateTime))
            {
                newDateTime = dateTime;
                // An unzoned date is treated as local time, which is how DownloadOrders decides
                // whether it needs to convert the value.
                if (dateTime.Kind == DateTimeKind.Unspecified)
                {
                    newDateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
                }
            }

            return newDateTime;
        }

        /// <summary>
        /// Copies the contents of a stream to a file.
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        /// <param name="file">the file that should be stored</param>
        protected void WriteToFile(Stream stream, string file)
        {
            //write the contents of the stream to a local the file
            using (FileStream fs = File.Create(file))
            {
                // Copies the stream in 32 KB blocks until a read returns 0, so large responses are
                // never held in memory all at once.
                Byte[] buffer = new Byte[32768];
                int bytesRead = stream.Read(buffer, 0, buffer.Length);
                while (bytesRead > 0)
                {
                    fs.Write(buffer, 0, bytesRead);
                    bytesRead = stream.Read(buffer, 0, buffer.Length);
                }
                fs.Flush();
                fs.Close();
            }
        }

        protected void WriteToStream(string response, Stream stream)
        {
            // Disposing the writer also closes the stream it wraps, so the stream cannot be used
            // after this call.
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writer.Write(response);
            }
        }

        /// <summary>
        /// Using a response from the EKM API's Get operation, get the details for each item and appends them to form a new XML document.
        /// 
        /// The entire output XML is then stored in the output file.
        /// </summary>
        /// <param name="responseStr">Full XML response from the "Get" operation</param>
        /// <param name="requestParams">Request containing parameters for SOAP request (API key, start date etc.)</param>
        /// <param name="outputFile">Output for the detailed data.</param>
        /// <param name="log">The log to write to in the case of an error.</param>
        /// <returns>The result code of the download.</returns>
        protected ResultCode GetDetails(string responseStr, SoapRequestBuilder requestParams, QuaberiaObject outputFile, ILog log, IProgress progress)
        {
            // Because we can't close a stream after the stream target has been disposed of, we
            // can encapsulate the response in a using block to make sure we don't ever attempt
            // to close a stream whose target has been disposed.
            using (var outputStream = outputFile.OpenWrite("Output File", false, null, true))
            {
                string message;
                if (!RequestSuccessful(requestParams, responseStr, out message))
                {
                    log.Error(message);
                    return ResultCode.Fail;
                }
                else if (LastResult == ResultCode.SuccessNoData)
                {
                    this.WriteToStream(responseStr, outputStream);
                    return ResultCode.SuccessNoData;
                }
                else
                {
                    StringReader reader = new StringReader(responseStr);
                    var doc = new XPathDocument(reader);
                    XPathNavigator nav = doc.CreateNavigator();
                    XmlNamespaceManager nm = GetNamespaceManager(nav);
                    XDocument resultDoc = new XDocument();

                    // IDs are selected by <Entity>ID, so detailsParams.Entity must be the singular
                    // type: Order gives OrderID and Customer gives CustomerID.
                    XPathNodeIterator iterator = nav.Select("//ekm:" + requestParams.Entity.ToString() + "ID", nm);

                    InCount = iterator.Count;

                    while (iterator.MoveNext())
                    {
                        //Cancel if requested
                        if (progress.Cancelled)
                        {
                            log.Debug("Task cancelled.");
                            return ResultCode.Cancelled;
                        }

                        SoapRequestBuilder resultParams = new SoapRequestBuilder();
                        // A new builder already has its own EkmConnection, so the credentials are
                        // copied into it field by field.
                        resultParams.Login.ApiKey = requestParams.Login.ApiKey;
                        resultParams.Login.Endpoint = requestParams.Login.Endpoint;
                        resultParams.FromDate = DateTime.MinValue;
                        resultParams.Id = iterator.Current.Value;
                        resultParams.Type = requestParams.Type;
                        resultParams.Entity = requestParams.Entity;

                        log.Debug("Downloading " + requestParams.Entity.ToString().ToLower() + " with ID=" + iterator.Current.Value);
                        WebResponse resp = EkmBase.SendSoapRequest(resultParams);
                        StreamReader r = new StreamReader(resp.GetResponseStream());

                        // The first response becomes the whole document, and each later response
                        // adds only its root's child elements to that root. With 3 IDs, the file
                        // is one envelope holding the children of all three bodies.
                        if (resultDoc.Root == null)
                        {
                            resultDoc = new XDocument(XDocument.Parse(r.ReadToEnd()));
                        }
                        else
                        {
                            resultDoc.Root.Add(XDocument.Parse(r.ReadToEnd()).Root.Elements());
                        }
                        resp.Close();
                        OutCount += 1;

                        // Progress is the position out of the total as a percentage. For example,
                        // the 2nd of 4 IDs gives (2/4)*100, which is 50.
                        progress.Update((int)(((double)iterator.CurrentPosition / (double)iterator.Count) * 100));
                    }

                    resultDoc.Save(outputStream);
                }
            }
            log.Info(requestParams.Entity.ToString() + " download to '" + (string)outputFile + "' succeeded");
            return ResultCode.Success;
        }        

        /// <summary>
        /// Gets the namespace manager for the XPath doc.
        /// </summary>
        /// <param name="nav">XPath navigator</param>
        /// <returns>A XmlNamespaceManager</returns>
        public static XmlNamespaceManager GetNamespaceManager(XPathNavigator nav)
        {
            // The ekm prefix is bound to the EKM API namespace, so every XPath in this class must
            // use "ekm:" to match elements in the response.
            XmlNamespaceManager nm = new XmlNamespaceManager(nav.NameTable);
            nm.AddNamespace("soap", "http://www.w3.org/2003/05/soap-envelope");
            nm.AddNamespace("ekm", "http://publicapi.ekmpowershop.com/");
            nm.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            nm.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            return nm;
        }

        #endregion
    }
}
