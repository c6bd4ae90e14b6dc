/*
 * Posts records from an XML input file to an API endpoint one at a time. Each node matched by the
 * subclass XPath is wrapped by the optional header hooks, written to a memory buffer and uploaded.
 * The record then goes with the API's reply to the success file, or with the error text to the
 * fail file, so one bad record does not stop the rest. InCount, OutCount and ErrorCount track
 * records found, sent and failed.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Net;
using Quaberia.Core.Objects;
using static Quaberia.Core.Extensions.QuaberiaObjectExtensions;

namespace Quaberia.SAAS.ProSKU
{
    public abstract class ProSKUBaseImport : ProSKUBase
    {
        [Category(Consts.Categories.ImportSettings)]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category(Consts.Categories.ImportSettings)]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category(Consts.Categories.ImportSettings)]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        public ProSKUBaseImport(string type) : base()
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Files.FailFile, type));
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Files.InputFile, type));
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Files.SuccessFile, type));
        }

        protected abstract string GetXPath();

        /// <summary>
        /// These hooks open and close wrapper elements around a record. They run both for the
        /// upload body and for each record written to the success and fail files, so any element
        /// one opens the other must close.
        /// </summary>
        protected virtual void WriteStartDocumentHeaders(XmlWriter writer)
        {

        }

        protected virtual void WriteEndDocumentHeaders(XmlWriter writer)
        {

        }

        protected override QuaberiaObject RunProSKUInternal()
        {
            using (var inputFileStream = InputFile.OpenRead("Input File"))
            using (var outputFileStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (var failFileStream = FailFile.OpenWrite("Fail File", false, null, true))
            {
                var endpoint = GetEndpoint();
                var xpath = GetXPath();
                // The record element name is the last XPath step, so orders/order gives order.
                // With no slash, LastIndexOf returns -1 and the whole XPath is used.
                var elementType = xpath.Substring(xpath.LastIndexOf("/") + 1);

                var xDocument = new XPathDocument(inputFileStream);
                var navigator = xDocument.CreateNavigator();
                var iter = navigator.Select(xpath);

                // Count works on a clone of the iterator, so iter still sits before the first
                // match when the loop below starts.
                this.InCount = iter.Count;
                Log.Debug($"Found {endpoint} {this.InCount} in {InputFile}");

                // With CloseOutput set, disposing each writer also closes the stream it writes to,
                // including the memory buffers below.
                var writerSettings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = Core.RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                using (var failFileWriter = XmlWriter.Create(failFileStream, writerSettings))
                using (var outputFileWriter = XmlWriter.Create(outputFileStream, writerSettings))
                {
                    failFileWriter.WriteStartDocument();
                    // Both result files get a root element named after the endpoint, such as
                    // orders; WriteEndDocument later closes it along with anything left open.
                    failFileWriter.WriteStartElement(endpoint);

                    outputFileWriter.WriteStartDocument();
                    outputFileWriter.WriteStartElement(endpoint);

                    while (iter.MoveNext())
                    {
                        ProSKUConnection.ProSKUClient.Headers.Add("Content-Type", "application/xml");
                        try
                        {
                            using (var mstream = new MemoryStream())
                            {
                                // The writer must be disposed before ToArray so that all its
                                // output is flushed; a closed MemoryStream still returns its
                                // bytes.
                                using (var xw = XmlWriter.Create(mstream, writerSettings))
                                {
                                    xw.WriteStartDocument();
                                    WriteStartDocumentHeaders(xw);
                                    xw.WriteRaw(iter.Current.OuterXml);
                                    WriteEndDocumentHeaders(xw);
                                }

                                var url = string.Format(Consts.ApiUrl, endpoint);
                                Log.Debug($"Importing to: {url}");

                                // UploadData sends the bytes with the client's default method,
                                // POST, and returns the reply body; an HTTP error status throws a
                                // WebException instead.
                                var response = ProSKUConnection.ProSKUClient.UploadData(url, mstream.ToArray());
                                // The reply bytes are decoded with the system's default encoding
                                // before being merged into the success file.
                                AppendRecordToFile(outputFileWriter, iter.Current, Encoding.Default.GetString(response), elementType);
                                this.OutCount++;
                            }

                        }
                        catch (WebException ex)
                        {
                            string errorMsg;
                            var httpResponse = ex.Response as HttpWebResponse;
                            // Only for a 500 reply is the body read as the error text; other
                            // failures, including those with no response at all, keep the
                            // exception's message.
                            if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                using (var stream = new StreamReader(httpResponse.GetResponseStream()))
                                {
                                    errorMsg = stream.ReadToEnd();
                                }
                            }
                            else
                            {
                                errorMsg = ex.Message;
                            }

                            AppendRecordToFile(failFileWriter, iter.Current, errorMsg, elementType);
                            this.ErrorCount++;
                            Log.Error($"ProSKU returned the following error: {errorMsg}");
                        }
                        catch (Exception e)
                        {
                            // Any other failure also sends the record to the fail file and adds
                            // to ErrorCount.
                            AppendRecordToFile(failFileWriter, iter.Current, e.Message, elementType);
                            Log.Error(e.Message);
                            this.ErrorCount++;
                        }
                    }

                    outputFileWriter.WriteEndDocument();
                    outputFileWriter.Flush();
                    failFileWriter.WriteEndDocument();
                    failFileWriter.Flush();
                }
            }

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Writes one record to a result file: the header hooks, then an element named by type that
        /// holds the record's inner XML, then the reply parsed as XML. A reply that is not XML is
        /// escaped inside an APIResponse message element instead, so the result file stays
        /// well-formed.
        /// </summary>
        private void AppendRecordToFile(XmlWriter writer, XPathNavigator current, string response, string type)
        {
            WriteStartDocumentHeaders(writer);

            try
            {
                writer.WriteStartElement(type);
                // InnerXml leaves out the record's own tags; the type element opened above stands
                // in for them.
                writer.WriteRaw(current.InnerXml);
                var responseDoc = new XmlDocument();
                responseDoc.LoadXml(response);

                if (responseDoc != null)
                {
                    // XML Declaration has already been written to the file so cannot be written again
                    foreach (XmlNode node in responseDoc)
                    {
                        if (node.NodeType == XmlNodeType.XmlDeclaration)
                        {
                            responseDoc.RemoveChild(node);
                            break;
                        }
                    }

                    // For an order whose reply is an APIResponse element, the record becomes an
                    // order element holding the original children followed by that APIResponse.
                    writer.WriteRaw(responseDoc.OuterXml);
                }
            }
            catch (System.Xml.XmlException)
            {
                // LoadXml throws XmlException for an empty or malformed reply; Escape turns
                // characters such as < and & into entities so the text cannot break the file.
                var message = $"<APIResponse><message>Please use a web debugging tool to investigate the following error returned by the ProSKU API: {System.Security.SecurityElement.Escape(response)}</message></APIResponse>";
                writer.WriteRaw(message);
            }
            catch (Exception)
            {
                var responseMessage = $"<APIResponse><message>{System.Security.SecurityElement.Escape(response)}</message></APIResponse>";
                writer.WriteRaw(responseMessage);
            }

            // Closes the type element after either the reply or a catch block's message has been
            // written inside it.
            writer.WriteEndElement();
            WriteEndDocumentHeaders(writer);
            writer.Flush();
        }
    }
}
