/*
 * Wraps two remote APIs: REST calls authenticated with an OAuth access token, and bulk async job
 * calls authenticated with a session header. Reads go through Query and Get, which return parsed
 * XML; QueryAllPages follows continuation links, and BatchQuery bundles many queries into one
 * composite POST. Writes pass each record through WriteRecord, which filters fields against the
 * object description, and are then sent as one REST composite request or as bulk batches. Bulk use
 * expects this order: StartBulkJob, UploadBulkBatch per batch, EndBulkJob,
 * WaitForBulkJobCompletion, ProcessBulkJobResults. Upload results flow back through
 * ProcessUploadResponse, which matches results to records by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Interfaces;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;

namespace Quaberia.SAAS.SalesForce.Helpers
{
    internal class ApiHelper
    {
        /// <summary>
        /// Supplies InstanceUrl, ApiVersion and AccessToken to Query, Get, BatchQuery, RestInsert
        /// and RestUpdate.
        /// </summary>
        private readonly SalesforceOAuthConnection _restConnection;
        /// <summary>
        /// Supplies Instance, ApiVersion and SessionId to every bulk method, through the job path
        /// format and CreateBulkWebClient.
        /// </summary>
        private readonly SalesforceDetails _bulkConnection;
        /// <summary>
        /// WriteRecord depends on these definitions to decide which fields are writable and which
        /// are reference or picklist fields.
        /// </summary>
        private readonly ObjectDescriptionHelper _objectDescriptionHelper;
        private readonly ILog _log;
        /// <summary>
        /// Warning texts already logged. Each text names the field, type and operation, so a given
        /// problem is logged once for the lifetime of this instance, however many records or
        /// batches repeat it.
        /// </summary>
        private readonly HashSet<string> _fieldWarningsLogged;

        public ApiHelper(SalesforceOAuthConnection restConnection, SalesforceDetails bulkConnection, ObjectDescriptionHelper objectDescriptionHelper, ILog log)
        {
            _restConnection = restConnection;
            _bulkConnection = bulkConnection;
            _objectDescriptionHelper = objectDescriptionHelper;
            _log = log;
            _fieldWarningsLogged = new HashSet<string>();
        }

        /// <summary>
        /// The query text is URL-encoded into q, so spaces and quotes survive; for example "SELECT
        /// Id FROM Account" becomes q=SELECT+Id+FROM+Account. Only the first page of results is
        /// returned.
        /// </summary>
        internal XmlDocument Query(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentException("The query parameter can't be null or empty");
            }
            var path = string.Format("services/data/v{0}/query.xml?q={1}", _restConnection.ApiVersion, HttpUtility.UrlEncode(query));
            return Get(path);
        }

        /// <summary>
        /// Runs the query, then follows nextRecordsUrl until no link remains. Each page's records
        /// list goes to the callback as it arrives, so the caller never holds every page at once.
        /// The callback runs once per page, even when a page has no records.
        /// </summary>
        internal void QueryAllPages(string query, Action<XmlNodeList> processRecords)
        {
            // An empty path marks the first pass, and after a page it ends the loop.
            var path = string.Empty;

            do
            {
                XmlDocument queryReply;
                if (string.IsNullOrEmpty(path))
                {
                    queryReply = Query(query.ToString());
                }
                else
                {
                    // Continuation links come without a format extension; appending ".xml" keeps
                    // later pages in XML so the same XPath keeps working.
                    queryReply = Get(path + ".xml");
                }

                var records = queryReply.SelectNodes("QueryResult/records");
                processRecords(records);

                // A missing link means this was the last page.
                var nextRecordsUrlNode = queryReply.SelectSingleNode("QueryResult/nextRecordsUrl");
                if (nextRecordsUrlNode != null)
                {
                    path = nextRecordsUrlNode.InnerText;
                }
                else
                {
                    path = string.Empty;
                }
            } while (!string.IsNullOrEmpty(path));
        }

        /// <summary>
        /// Issues an authenticated GET to the instance URL plus "/" plus resource, and loads the
        /// body as XML. On a WebException, the error body is parsed for a code and message and
        /// rethrown as a plain Exception with the text "code - message". If nothing can be
        /// extracted, the original exception is rethrown with its stack intact.
        /// </summary>
        internal XmlDocument Get(string resource)
        {
            var queryRequest = WebRequest.Create(_restConnection.InstanceUrl + "/" + resource);
            queryRequest.Method = "GET";
            queryRequest.Headers.Add("Authorization", "OAuth " + _restConnection.AccessToken);

            try
            {
                using (var queryResponse = queryRequest.GetResponse().GetResponseStream())
                {
                    var doc = new XmlDocument();
                    doc.Load(queryResponse);
                    return doc;
                }
            }
            catch (WebException exception)
            {
                var error = ProcessWebException(exception);
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }

                throw;
            }
        }

        /// <summary>
        /// Sends every query as a GET subrequest in one composite batch POST. It returns the
        /// "results" array, which holds one entry per subrequest in input order. The subrequest
        /// URLs have no .xml suffix, so each entry is JSON rather than XML.
        /// </summary>
        internal JArray BatchQuery(IEnumerable<string> queries)
        {
            var batchRequest = WebRequest.Create(_restConnection.InstanceUrl + "/services/data/v" + _restConnection.ApiVersion + "/composite/batch");
            batchRequest.Method = "POST";
            batchRequest.ContentType = "application/json";
            batchRequest.Headers.Add("Authorization", "OAuth " + _restConnection.AccessToken);

            try
            {
                // Default serializer settings, so property names come from CompositeBatchRequest
                // and Subrequest as defined.
                var serializer = new JsonSerializer();
                var requestContents = new CompositeBatchRequest
                {
                    BatchRequests = queries.Select(q => new Subrequest
                     {
                         Method = "GET",
                         Url = "services/data/v" + _restConnection.ApiVersion + "/query?q=" + HttpUtility.UrlEncode(q)
                     }).ToList()
                };

                // The body must be fully written and the request stream closed before GetResponse;
                // the nested usings flush the JSON writer, then the StreamWriter, then the stream.
                using (var stream = batchRequest.GetRequestStream())
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        using (JsonWriter jw = new JsonTextWriter(writer))
                        {
                            serializer.Serialize(jw, requestContents);
                        }
                    }
                }

                using (var batchResponse = batchRequest.GetResponse().GetResponseStream())
                {
                    using (var responseReader = new StreamReader(batchResponse))
                    {
                        return (JArray)JObject.Parse(responseReader.ReadToEnd())["results"];
                    }
                }
            }
            catch (WebException exception)
            {
                var error = ProcessWebException(exception);
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }

                throw;
            }
        }

        /// <summary>
        /// Builds an SObjectTreeRequest body with one records element per input and POSTs it to
        /// composite sobjects. WriteRecord runs in insert mode, so Id is skipped, only createable
        /// fields are written, and null values become fieldsToNull entries. ProcessUploadResponse
        /// then writes the new Ids back into the records and returns one entry per result. The key
        /// argument is used only when logging errors.
        /// </summary>
        internal List<string> RestInsert(IEnumerable<SalesforceObject> records, string type, string key)
        {
            
            // Fetched once per call and shared by every record; WriteRecord reads name, type,
            // createable and updateable from it.
            var fields = _objectDescriptionHelper.GetObjectDescription(type).fields;

            var request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/services/data/v{1}/composite/sobjects", _restConnection.InstanceUrl, _restConnection.ApiVersion));
            request.Method = "POST";
            request.Headers.Add("Authorization", "OAuth " + _restConnection.AccessToken);
            request.ContentType = "application/xml";
            request.Accept = "application/xml";

            using (var requestStream = request.GetRequestStream())
            {
                using (var requestWriter = new StreamWriter(requestStream))
                {
                    using (var xmlWriter = new XmlTextWriter(requestWriter))
                    {
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("SObjectTreeRequest");

                        for (var i = 0; i < records.Count(); i++)
                        {
                            xmlWriter.WriteStartElement("records");

                            xmlWriter.WriteAttributeString("type", type);
                            // The referenceId is the zero-based position ("0", "1", ...), which
                            // ties each element to its input record.
                            xmlWriter.WriteAttributeString("referenceId", string.Format("{0}", i));

                            WriteRecord(records.ElementAt(i), xmlWriter, fields, type, true, true);

                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                    }
                }
            }

            // No WebException handling here, so HTTP failures reach the caller unparsed. The
            // finally block disposes the response even when result processing throws.
            WebResponse response = null;
            try
            {
                response = request.GetResponse();

                return ProcessUploadResponse(response, records, "insert", type, key);
            }
            finally
            {
                if (response != null)
                {
                    response.Dispose();
                }
            }
        }

        /// <summary>
        /// Same flow as RestInsert, but it sends PATCH with WriteRecord in update mode, so Id is
        /// written to identify each record and non-updateable fields are dropped. The "update"
        /// operation keeps ProcessUploadResponse from adding Id fields to the records.
        /// </summary>
        internal List<string> RestUpdate(IEnumerable<SalesforceObject> records, string type, string key)
        {
            var fields = _objectDescriptionHelper.GetObjectDescription(type).fields;

            var request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/services/data/v{1}/composite/sobjects", _restConnection.InstanceUrl, _restConnection.ApiVersion));
            request.Method = "PATCH";
            request.Headers.Add("Authorization", "OAuth " + _restConnection.AccessToken);
            request.ContentType = "application/xml";
            request.Accept = "application/xml";

            using (var requestStream = request.GetRequestStream())
            {
                using (var requestWriter = new StreamWriter(requestStream))
                {
                    using (var xmlWriter = new XmlTextWriter(requestWriter))
                    {
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("SObjectTreeRequest");

                        for (var i = 0; i < records.Count(); i++)
                        {
                            xmlWriter.WriteStartElement("records");

                            xmlWriter.WriteAttributeString("type", type);
                            xmlWriter.WriteAttributeString("referenceId", string.Format("{0}", i));

                            WriteRecord(records.ElementAt(i), xmlWriter, fields, type, false, true);

                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                    }
                }
            }

            WebResponse response = null;
            try
            {
                response = request.GetResponse();

                return ProcessUploadResponse(response, records, "update", type, key);
            }
            finally
            {
                if (response != null)
                {
                    response.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the error body and extracts the first error's code and message from one of three
        /// shapes. These are a JSON array, a REST XML Errors/Error element, and a namespaced bulk
        /// error with exceptionCode and exceptionMessage. It returns null when no shape matches or
        /// when anything throws. For example, ex.Response is null when no response arrived, and a
        /// body may be neither JSON nor XML. On null, callers rethrow the original exception.
        /// </summary>
        private string ProcessWebException(WebException ex)
        {
            try
            {
                string errorResponse;
                using (var stream = ex.Response.GetResponseStream())
                {
                    using (var reader = new StreamReader(stream))
                    {
                        errorResponse = reader.ReadToEnd();
                    }
                }

                string errorCode = null;
                string errorMessage = null;
                // The shape is chosen by a leading '[' with no trimming, so a body that starts
                // with whitespace goes down the XML path.
                if (errorResponse.StartsWith("["))
                {
                    var responseJson = JArray.Parse(errorResponse);
                    // Only the first element is used; [{"errorCode":"INVALID_FIELD","message":"No
                    // such column"}] yields "INVALID_FIELD - No such column".
                    errorCode = (string)responseJson[0]["errorCode"];
                    errorMessage = (string)responseJson[0]["message"];
                }
                else
                {
                    var responseXml = new XmlDocument();
                    responseXml.LoadXml(errorResponse);

                    var errorNode = responseXml.SelectSingleNode("Errors/Error");
                    if (errorNode != null)
                    {
                        errorCode = errorNode.SelectSingleNode("errorCode").InnerText;
                        errorMessage = errorNode.SelectSingleNode("message").InnerText;
                    }
                    else
                    {
                        // Bulk errors sit in a default namespace that unprefixed XPath can't
                        // match, so the namespace is bound to the sf prefix.
                        var namespaceManager = new XmlNamespaceManager(responseXml.NameTable);
                        namespaceManager.AddNamespace("sf", @"http://www.force.com/2009/06/asyncapi/dataload");

                        errorNode = responseXml.SelectSingleNode("sf:error", namespaceManager);
                        if (errorNode != null)
                        {
                            errorCode = errorNode.SelectSingleNode("sf:exceptionCode", namespaceManager).InnerText;
                            errorMessage = errorNode.SelectSingleNode("sf:exceptionMessage", namespaceManager).InnerText;
                        }
                    }
                }

                // If only one part was found, the other formats as empty, e.g. " - message".
                if (errorCode != null || errorMessage != null)
                {
                    return string.Format("{0} - {1}", errorCode, errorMessage);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Creates a bulk job by POSTing a jobInfo document and returns the job id, which every
        /// later bulk call needs. Enum values are written by their member names, so those names
        /// must be the exact literals the service expects, such as upsert or XML.
        /// </summary>
        internal string StartBulkJob(OperationTypeEnum operationType, string objectType, ConcurrencyModeEnum concurrencyMode, string externalIdField = null, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            using (var client = CreateBulkWebClient(contentType))
            {
                var path = string.Format("{0}/services/async/{1}/job", _bulkConnection.Instance, _bulkConnection.ApiVersion);
                
                // Construct an XML request
                var requestXml = new StringBuilder();
                requestXml.Append(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                requestXml.AppendFormat(@"<jobInfo xmlns=""{0}"">", @"http://www.force.com/2009/06/asyncapi/dataload");
                requestXml.AppendFormat(@"<operation>{0}</operation>", operationType);
                requestXml.AppendFormat(@"<object>{0}</object>", objectType);
                requestXml.AppendFormat(@"<concurrencyMode>{0}</concurrencyMode>", concurrencyMode);

                // The external id field is only sent for upsert and is ignored for every other
                // operation.
                if (operationType == OperationTypeEnum.upsert)
                {
                    requestXml.AppendFormat(@"<externalIdFieldName>{0}</externalIdFieldName>", externalIdField);
                }

                // This declared format should match the Content-Type that CreateBulkWebClient sets
                // for the same contentType.
                requestXml.AppendFormat(@"<contentType>{0}</contentType>", contentType);
                
                requestXml.Append(@"</jobInfo>");

                string responseXml;
                try
                {
                    responseXml = client.UploadString(path, "POST", requestXml.ToString());
                }
                catch (WebException exception)
                {
                    var error = ProcessWebException(exception);
                    if (!string.IsNullOrEmpty(error))
                    {
                        throw new Exception(error);
                    }

                    throw;
                }

                // The job id is read from the namespaced jobInfo/id element.
                return FetchString(responseXml, "jobInfo", "id");
            }
        }

        /// <summary>
        /// Serializes the records into an sObjects document and passes it to the raw overload.
        /// Insert mode is used only for insert, so update and upsert keep Id and apply the
        /// updateable rules. Null values are written in the xsi:nil form rather than as
        /// fieldsToNull.
        /// </summary>
        internal string UploadBulkBatch(string jobId, IEnumerable<SalesforceObject> records, string type, OperationTypeEnum operationType, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            var fields = _objectDescriptionHelper.GetObjectDescription(type).fields;

            using (var writer = new StringWriter())
            {
                using (var xmlWriter = new XmlTextWriter(writer))
                {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("sObjects");

                    // Declares the default namespace and the xsi prefix; without the prefix, the
                    // xsi:nil attributes written by WriteRecord would not be valid XML.
                    xmlWriter.WriteAttributeString("xmlns", @"http://www.force.com/2009/06/asyncapi/dataload");
                    xmlWriter.WriteAttributeString("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");

                    for (var i = 0; i < records.Count(); i++)
                    {
                        xmlWriter.WriteStartElement("sObject");
                        WriteRecord(records.ElementAt(i), xmlWriter, fields, type, operationType == OperationTypeEnum.insert, false);
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                }

                // Read only after the XmlTextWriter is disposed, so the end tags have been written
                // and flushed into the StringWriter.
                return UploadBulkBatch(jobId, writer.ToString(), contentType);
            }
        }

        /// <summary>
        /// Posts the body unchanged to job/{jobId}/batch and returns the new batch id. Callers
        /// should keep these ids in upload order for ProcessBulkJobResults.
        /// </summary>
        internal string UploadBulkBatch(string jobId, string rawBatchData, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            using (var client = CreateBulkWebClient(contentType))
            {
                var path = string.Format("{0}/services/async/{1}/job", _bulkConnection.Instance, _bulkConnection.ApiVersion);

                path += string.Format("/{0}/batch", jobId);

                string responseXml;
                try
                {
                    responseXml = client.UploadString(path, "POST", rawBatchData);
                }
                catch (WebException exception)
                {
                    var error = ProcessWebException(exception);
                    if (!string.IsNullOrEmpty(error))
                    {
                        throw new Exception(error);
                    }

                    throw;
                }

                return FetchString(responseXml, "batchInfo", "id");
            }
        }

        /// <summary>
        /// Posts state Closed for the job; the response body is ignored.
        /// </summary>
        internal void EndBulkJob(string jobId, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            using (var client = CreateBulkWebClient(contentType))
            {
                var requestXml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
                    <jobInfo xmlns=""http://www.force.com/2009/06/asyncapi/dataload"">
                        <state>Closed</state>
                    </jobInfo>";

                var path = string.Format("{0}/services/async/{1}/job", _bulkConnection.Instance, _bulkConnection.ApiVersion);
                path += string.Format("/{0}", jobId);
                try
                {
                    // Trim strips the whitespace at the start and end of the verbatim literal, so
                    // the XML declaration comes first in the body, which XML requires.
                    client.UploadString(path, "POST", requestXml.Trim());
                }
                catch (WebException exception)
                {
                    var error = ProcessWebException(exception);
                    if (!string.IsNullOrEmpty(error))
                    {
                        throw new Exception(error);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Polls the job's batch list every 5 seconds until no batch is in a state other than
        /// Completed or Failed. It sleeps before the first poll, so it always waits at least 5
        /// seconds. There is no time limit: only that condition or a thrown request ends the loop.
        /// Failed batches count as finished, and their outcome shows up later in the batch results.
        /// </summary>
        internal void WaitForBulkJobCompletion(string jobId, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            var finished = false;

            var path = string.Format("{0}/services/async/{1}/job", _bulkConnection.Instance, _bulkConnection.ApiVersion);
            path += string.Format("/{0}/batch", jobId);

            while (!finished)
            {
                Thread.Sleep(5000);

                using (var client = CreateBulkWebClient(contentType))
                {
                    string jobInfoXml;
                    try
                    {
                        jobInfoXml = client.DownloadString(path);
                    }
                    catch (WebException exception)
                    {
                        var error = ProcessWebException(exception);
                        if (!string.IsNullOrEmpty(error))
                        {
                            throw new Exception(error);
                        }

                        throw;
                    }
                    
                    var infoDocument = new XmlDocument();
                    infoDocument.LoadXml(jobInfoXml);

                    var namespaceManager = new XmlNamespaceManager(infoDocument.NameTable);
                    namespaceManager.AddNamespace("sf", @"http://www.force.com/2009/06/asyncapi/dataload");

                    
                    // Counts batches still in progress, such as ones queued or running. A list
                    // with no batches, or a document whose root doesn't match, also counts zero
                    // and ends the wait.
                    finished = infoDocument.SelectNodes("sf:batchInfoList/sf:batchInfo[sf:state != 'Completed' and sf:state != 'Failed']", namespaceManager).Count == 0;
                }
            }
        }

        /// <summary>
        /// Downloads one batch's result document as raw text for ProcessUploadResponse.
        /// </summary>
        internal string GetBulkBatchResult(string jobId, string batchId, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            using (var client = CreateBulkWebClient(contentType))
            {
                var path = string.Format("{0}/services/async/{1}/job", _bulkConnection.Instance, _bulkConnection.ApiVersion);
                path += string.Format("/{0}/batch/{1}/result", jobId, batchId);
                try
                {
                    return client.DownloadString(path);
                }
                catch (WebException exception)
                {
                    var error = ProcessWebException(exception);
                    if (!string.IsNullOrEmpty(error))
                    {
                        throw new Exception(error);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Walks batch ids in order and matches each result to the next slice of records.
        /// Skip(insertedIds.Count) works because each result adds exactly one entry, an id or null,
        /// so the count equals the records used so far. For batches of 200 and 50, the first covers
        /// records 0-199 and the second starts at 200. Only the insert operation name makes
        /// ProcessUploadResponse write Ids back.
        /// </summary>
        internal List<string> ProcessBulkJobResults(string jobId, IEnumerable<string> batchIds, IEnumerable<SalesforceObject> records, string type, string key, OperationTypeEnum operationType, ContentTypeEnum contentType = ContentTypeEnum.XML)
        {
            var insertedIds = new List<string>();

            foreach (var batchId in batchIds)
            {
                var resultXml = GetBulkBatchResult(jobId, batchId, contentType);

                insertedIds.AddRange(ProcessUploadResponse(resultXml, records.Skip(insertedIds.Count), operationType.ToString(), type, key));
            }

            return insertedIds;
        }

        #region Helper methods

        /// <summary>
        /// Each call returns a new client that the caller must dispose. UTF-8 encoding makes the
        /// uploaded bytes match the charset in the header. Only CSV and XML set a Content-Type, and
        /// the session header is added only when SessionId is non-empty.
        /// </summary>
        private WebClient CreateBulkWebClient(ContentTypeEnum contentType)
        {
            var client = new WebClient();
            client.Encoding = Encoding.UTF8;

            switch (contentType)
            {
                case ContentTypeEnum.CSV:
                    client.Headers.Add("Content-Type", "text/csv; charset=UTF-8");
                    break;
                case ContentTypeEnum.XML:
                    client.Headers.Add("Content-Type", "application/xml; charset=UTF-8");
                    break;
            }

            if (!string.IsNullOrEmpty(_bulkConnection.SessionId))
            {
                client.Headers.Add("X-SFDC-Session", _bulkConnection.SessionId);
            }

            return client;
        }

        /// <summary>
        /// Returns the text of sf:root/sf:node; for example, root "jobInfo" and node "id" give the
        /// XPath "sf:jobInfo/sf:id". If the node is missing, SelectSingleNode returns null and
        /// reading InnerText throws NullReferenceException.
        /// </summary>
        private string FetchString(string response, string root, string node)
        {
            var responseDocument = new XmlDocument();
            responseDocument.LoadXml(response);

            var namespaceManager = new XmlNamespaceManager(responseDocument.NameTable);
            namespaceManager.AddNamespace("sf", @"http://www.force.com/2009/06/asyncapi/dataload");

            var xmlPath = string.Format("sf:{0}/sf:{1}", root, node);
            return responseDocument.SelectSingleNode(xmlPath, namespaceManager).InnerText;
        }


        /// <summary>
        /// Writes one element per distinct field name. A field is skipped, with a one-time warning,
        /// when its Operation targets the other mode or its definition marks it not createable or
        /// updateable. Id is always skipped on insert and always kept on update. A picklist field
        /// that implements IPicklistField writes PicklistValue. A null value becomes a fieldsToNull
        /// entry for REST, or an empty element with xsi:nil="true" for bulk.
        /// </summary>
        private void WriteRecord(SalesforceObject record, XmlTextWriter xmlWriter, List<FieldDefinition> fieldDefinitions, string type, bool insert, bool restApi)
        {
            // A record may carry the same field name more than once; grouping keeps a single
            // element per name.
            var fields = record.AllFields.GroupBy(f => f.Name);

            string operation = insert ? "insert" : "update";

            foreach (var fieldSet in fields)
            {
                var field = fieldSet.FirstOrDefault();

                if (insert && field.Name == "Id")
                {
                    continue;
                }

                // Matching is exact and case-sensitive; a record field with no definition makes
                // First throw InvalidOperationException.
                var description = fieldDefinitions.First(f => f.name == field.Name);

                // Reference fields use the first instance with a non-empty value, and keep the
                // first occurrence when every instance is empty. This check ignores case, unlike
                // the picklist check below.
                if (description.type.Equals("Reference", StringComparison.CurrentCultureIgnoreCase))
                {
                    foreach (var fieldInstance in fieldSet)
                    {
                        if (!string.IsNullOrEmpty(fieldInstance.Value))
                        {
                            field = fieldInstance;
                            break;
                        }
                    }
                }

                // For example, a field marked Update is dropped from an insert request, and one
                // marked Insert is dropped from an update.
                if ((insert && field.Operation == ComplexUploadOperationEnum.Update) || (!insert && field.Operation == ComplexUploadOperationEnum.Insert))
                {
                    string msg = string.Format("One or more '{0}' fields on {1} records have the '{2}' Operation specified, so they will be removed from {3} requests to Salesforce", field.Name, type, field.Operation, operation);
                    if (!_fieldWarningsLogged.Contains(msg))
                    {
                        _log.Warning(msg);
                        _fieldWarningsLogged.Add(msg);
                    }

                    continue;
                }

                // Id is exempt on update because, even though it isn't updateable, it identifies
                // the target record.
                if ((insert && !description.createable) || (!insert && !description.updateable && field.Name != "Id"))
                {
                    string msg = "The '" + field.Name + "' field is not valid for an " + operation + " " + type + " operation so it will be removed from " + operation + " requests to Salesforce";
                    if (!_fieldWarningsLogged.Contains(msg))
                    {
                        _log.Warning(msg);
                        _fieldWarningsLogged.Add(msg);
                    }

                    continue;
                }

                if (description.type == "picklist")
                {
                    // A picklist field that doesn't implement the interface falls through and
                    // writes its plain Value.
                    var picklistField = field as IPicklistField;
                    if (picklistField != null)
                    {
                        xmlWriter.WriteElementString(field.Name, picklistField.PicklistValue);
                        continue;
                    }
                }

                // An empty string is not null, so it is written as an empty element rather than
                // nulled.
                if (field.Value != null)
                {
                    xmlWriter.WriteElementString(field.Name, field.Value);
                }
                else
                {
                    if (restApi)
                    {
                        xmlWriter.WriteElementString("fieldsToNull", field.Name);
                    }
                    else
                    {
                        xmlWriter.WriteStartElement(field.Name);
                        xmlWriter.WriteAttributeString("xsi:nil", "true");
                        xmlWriter.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole body and hands it to the string overload; the caller still owns and
        /// disposes the response.
        /// </summary>
        private List<string> ProcessUploadResponse(WebResponse response, IEnumerable<SalesforceObject> records, string operation, string type, string key)
        {
            using (var responseStream = response.GetResponseStream())
            {
                using (var responseReader = new StreamReader(responseStream))
                {
                    return ProcessUploadResponse(responseReader.ReadToEnd(), records, operation, type, key);
                }
            }
        }

        /// <summary>
        /// Walks results/result in order and matches result i to records.ElementAt(i). A success
        /// adds its id, and for insert also puts an Id field first in that record's Fields. A
        /// failure adds null and logs every errors child as "statusCode - message", or a generic
        /// message when there are none. The returned list always has one entry per result.
        /// </summary>
        private List<string> ProcessUploadResponse(string responseXml, IEnumerable<SalesforceObject> records, string operation, string type, string key)
        {

            // There is strange recurring issue with recursive batch downloads failing due to the <results> root node being prepopulated
            // with xmlns="http://www.force.com/2009/06/asyncapi/dataload" during download, which for some reason cannot be queried
            // with an XmlNamespaceManager for namespaced nodes and also appears to break the given schema by using an element before
            // the xmlns declaration, so we strip it out here
            var newRootNode = @"<results>";
            // Only this exact spelling of the root tag is replaced; any other form keeps its
            // namespace.
            responseXml = responseXml.Replace(@"<results xmlns=""http://www.force.com/2009/06/asyncapi/dataload"">", newRootNode);

            var bulkLoadResult = new List<string>();

            var responseDocument = new XmlDocument();
            responseDocument.LoadXml(responseXml);

            // This unprefixed XPath only matches after the namespace has been stripped above.
            var results = responseDocument.SelectNodes("results/result");

            for (var i = 0; i < results.Count; i++) 
            {
                if (results[i]["success"].InnerText == "true")
                {
                    var id = results[i]["id"].InnerText;
                    bulkLoadResult.Add(id);

                    if (operation == "insert")
                    {
                        records.ElementAt(i).Fields.Insert(0, new Field { Name = "Id", Value = id });
                    }

                    continue;
                }

                // The null keeps positions aligned, so callers that index or Skip by count still
                // line up with the records.
                bulkLoadResult.Add(null);

                // Emit an error event for each error in each result
                var errors = results[i].SelectNodes("errors");
                if (errors != null && errors.Count > 0)
                {
                    foreach (XmlNode error in errors)
                    {
                        records.ElementAt(i).LogError(_log, type, key, error["statusCode"].InnerText + " - " + error["message"].InnerText, "Error");
                    }
                }
                else
                {
                    records.ElementAt(i).LogError(_log, type, key, "An unknown error occurred while trying to " + operation + " the record", "Error");
                }
            }

            return bulkLoadResult;
        }

        #endregion
    }
}
