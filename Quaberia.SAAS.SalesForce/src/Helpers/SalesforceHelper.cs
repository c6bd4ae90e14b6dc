/*
 * Static helpers for working with Salesforce: XSLT-based document generation into temp files,
 * record queries through the SforceService client, and REST calls. The REST calls build URLs from
 * the connection's InstanceUrl, ApiVersion and AccessToken and parse the XML or JSON reply. The
 * query methods follow Salesforce paging, repeating requests with queryMore or nextRecordsUrl
 * until the result is complete. The lookup and describe methods pass web failures to
 * ProcessWebException, which reads the error code and message from the response body to wrap in a
 * new exception, or lets them rethrow the original when nothing can be read. Deserializers for
 * describe replies are kept in static fields shared across calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using File = System.IO.File;
using System.Xml;
using System.Text;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjects;
using System.Net;
using System.Web.Script.Serialization;
using Quaberia.Documents.XML;
using Quaberia.Core.Objects;
using System.Xml.Serialization;
using System.Web;
using Quaberia.SAAS.SalesForce.com.salesforce;
using sObject = Quaberia.SAAS.SalesForce.com.salesforce.sObject;
using Quaberia.Core.Interfaces;
using Quaberia.Core;
using Quaberia.Core.Extensions;

namespace Quaberia.SAAS.SalesForce.Helpers
{
    public static class SalesforceHelper
    {
        /// <summary>
        /// Cache of describe serializers keyed by object name. Each is built with a root element
        /// named after the object, so deserialization expects a root of that name. Access is
        /// guarded by locking the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> DescribeSerializers = new Dictionary<string, XmlSerializer>();
        /// <summary>
        /// Created on first use by GetObjects and reused on later calls.
        /// </summary>
        private static XmlSerializer _describeGlobalSerializer;

        private static XmlSerializer GetDescribeSerializer(string sfObject)
        {
            // Dictionary keys can't be null, so a null object name is stored under the empty
            // string, while the serializer's root is still built from the null value.
            string key = sfObject ?? string.Empty;
            lock (DescribeSerializers)
            {
                XmlSerializer xs;
                if (!DescribeSerializers.TryGetValue(key, out xs))
                {
                    xs = new XmlSerializer(typeof(DescribeObjectResponse), new XmlRootAttribute(sfObject));
                    DescribeSerializers[key] = xs;
                }
                return xs;
            }
        }

        #region Methods (13) 

        // Public Methods (13) 

        public static string GenerateSalesforceDocument(XmlDocument insertDoc, QuaberiaObject xsltFile, IProgress progress, ILog log)
        {
            // The caller owns the returned output temp file; the intermediate input file is
            // deleted once Run returns.
            string outputFile = Path.GetTempFileName();
            string insertDocFile = Path.GetTempFileName();
            // The in-memory document is written to its own temp file so it can be passed to the
            // transform as InputFile.
            insertDoc.Save(insertDocFile);
            new XsltTransform
            {
                InputFile = insertDocFile,
                OutputFile = outputFile,
                XsltFile = xsltFile
            }.Run(progress, log, new QuaberiaObject());
            File.Delete(insertDocFile);
            return outputFile;
        }

        /// <summary>
        /// Same as the overload above, but the input is already a QuaberiaObject, so there is no
        /// intermediate file to delete; the caller still owns the returned temp file.
        /// </summary>
        public static string GenerateSalesforceDocument(QuaberiaObject inputFile, QuaberiaObject xsltFile, IProgress progress, ILog log)
        {
            string outputFile = Path.GetTempFileName();
            new XsltTransform
            {
                InputFile = inputFile,
                OutputFile = outputFile,
                XsltFile = xsltFile
            }.Run(progress, log, new QuaberiaObject());
            return outputFile;
        }

        /// <summary>
        /// Builds a map from each record's sfField value to its Id across every page of the query.
        /// Records whose field value is empty are skipped. When two records share a value, the
        /// later one overwrites the earlier: two records both holding 'ABC' leave one entry with
        /// the Id of the one returned last.
        /// </summary>
        public static Hashtable FetchSalesforceRecords(SforceService sfService, string sfObject, string sfField, string where = null)
        {
            var sfRecords = new Hashtable();
            // Empty marks the first pass; after that it holds the server's cursor for queryMore.
            string queryLocator = string.Empty;
            do
            {
                QueryResult qr;
                if (string.IsNullOrEmpty(queryLocator))
                {
                    string soqlQuery = string.Format("SELECT Id, {0} FROM {1}", sfField, sfObject);
                    if (!string.IsNullOrEmpty(where))
                    {
                        // The where text is inserted verbatim, so it must already be valid SOQL.
                        soqlQuery += string.Format(" WHERE {0}", where);
                    }
                    qr = sfService.query(soqlQuery);
                }
                else
                {
                    qr = sfService.queryMore(queryLocator);
                }

                // Records are read only when the result reports rows, so a query that matches
                // nothing adds no entries.
                if (qr.size > 0)
                {
                    foreach (sObject sfObj in qr.records)
                    {
                        // The key is taken from the record's Any elements by field name.
                        string key = sfObj.Any.Search(sfField);
                        if (!string.IsNullOrEmpty(key))
                        {
                            sfRecords[key] = sfObj.Id;
                        }
                    }
                }

                // The loop ends once the server reports done; otherwise the next pass fetches the
                // following batch with the returned locator.
                queryLocator = qr.done ? string.Empty : qr.queryLocator;
            } while (!string.IsNullOrEmpty(queryLocator));

            return sfRecords;
        }

        /// <summary>
        /// Retrieves the values of several fields for every matching record, one row per record.
        /// </summary>
        public static string[][] FetchSalesforceRecords(SforceService sfService, string sfObject, IEnumerable<string> sfFields, string where = null)
        {
            // All pages are collected first and then flattened into rows, so the row count is
            // known before the array is built.
            var allRecords = new List<sObject>();
            var colCount = sfFields.Count();
            string queryLocator = string.Empty;
            string[][] ret;
            do
            {
                QueryResult qr;
                if (string.IsNullOrEmpty(queryLocator))
                {
                    // Unlike the Hashtable overload, Id is not added to the select list; it
                    // appears in a row only if sfFields names it.
                    string soqlQuery = string.Format("SELECT {0} FROM {1}", string.Join(", ", sfFields), sfObject);
                    if (!string.IsNullOrEmpty(where))
                    {
                        soqlQuery += string.Format(" WHERE {0}", where);
                    }
                    qr = sfService.query(soqlQuery);
                }
                else
                {
                    qr = sfService.queryMore(queryLocator);
                }

                if (qr.size > 0)
                {
                    allRecords.AddRange(qr.records);
                }

                queryLocator = qr.done ? string.Empty : qr.queryLocator;
            } while (!string.IsNullOrEmpty(queryLocator));

            // Row i holds record i in the order the server returned it, and column j holds the
            // value for the j-th entry of sfFields. Example: fields Name and Phone with three
            // records give a 3-by-2 array.
            ret = new string[allRecords.Count][];
            for (int i = 0; i < allRecords.Count; i++)
            {
                var sfObj = allRecords[i];
                var vals = new string[colCount];
                for (int j = 0; j < colCount; j++)
                {
                    vals[j] = sfObj.Any.Search(sfFields.ElementAt(j));
                }
                
                ret[i] = vals;
            }

            return ret;
        }

        /// <summary>
        /// Runs one REST query built from the criteria and returns the text of the Select field (Id
        /// by default) from a chosen record, or null when no record is chosen or the field is
        /// absent. LookupType picks the record: First takes the first row, Exact does the same but
        /// fails if more than one row matched, Last takes the final row, and Index takes the row at
        /// LookupIndex.
        /// </summary>
        public static string LookupRecord(SalesforceOAuthConnection connection, LookupCriteria criteria, List<FieldDefinition> fieldDefinitions, ComplexUploadOperationTypeEnum operationType, string type)
        {
            // Rejected up front because the lookup always filters with a WHERE clause built from
            // these fields.
            if (criteria.Fields.Count == 0) throw new ArgumentException("At least one field must be specified to filter the records on.");
            string soqlWhere = criteria.ToWhereClause(fieldDefinitions);
            string select = !string.IsNullOrEmpty(criteria.Select) ? criteria.Select : "Id";

            // Each part of the SOQL is URL-encoded separately and joined with literal SELECT, FROM
            // and WHERE. Only the records in this single response are considered; no further pages
            // are requested.
            WebRequest webRequest = WebRequest.Create(string.Format("{0}/services/data/v{1}/query.xml?q=SELECT {2} FROM {3} WHERE {4}", connection.InstanceUrl, connection.ApiVersion, HttpUtility.UrlEncode(select), HttpUtility.UrlEncode(criteria.Type), HttpUtility.UrlEncode(soqlWhere)));
            webRequest.Method = "GET";
            // Every REST call sends the access token in an OAuth Authorization header.
            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);

            try
            {
                using (Stream responseStream = webRequest.GetResponse().GetResponseStream())
                {
                    var doc = new XmlDocument();
                    doc.Load(responseStream);
                    XmlNodeList nodes = doc.SelectNodes("QueryResult/records");
                    XmlNode targetNode = null;

                    if (nodes.Count > 0)
                    {
                        switch (criteria.LookupType)
                        {
                            case LookupCriteria.LookupTypeEnum.Exact:
                            case LookupCriteria.LookupTypeEnum.First:
                                {
                                    // Exact shares the First branch and differs only by throwing
                                    // when more than one row matched.
                                    if (criteria.LookupType == LookupCriteria.LookupTypeEnum.Exact && nodes.Count > 1)
                                    {
                                        throw new Exception(string.Format("More than one {0} was found where {1} and exact matching was specified", criteria.Type, soqlWhere));
                                    }
                                    targetNode = nodes[0];
                                }
                                break;

                            case LookupCriteria.LookupTypeEnum.Last:
                                {
                                    targetNode = nodes[nodes.Count - 1];
                                }
                                break;

                            case LookupCriteria.LookupTypeEnum.Index:
                                {
                                    // LookupIndex is zero-based, so index 2 needs at least 3 rows.
                                    // With index 2 and 2 rows, the lookup throws only when type
                                    // differs from criteria.Type and the operation is neither
                                    // Insert nor Upsert; otherwise targetNode stays null and the
                                    // method returns null.
                                    if (criteria.LookupIndex.Value + 1 > nodes.Count)
                                    {
                                        if (type != criteria.Type && operationType != ComplexUploadOperationTypeEnum.Insert && operationType != ComplexUploadOperationTypeEnum.Upsert)
                                        {
                                            throw new Exception(string.Format("{0} matching {1} records were found where {2} but an index of {3} was specified on the lookup", nodes.Count, criteria.Type, soqlWhere, criteria.LookupIndex.Value));
                                        }
                                    }
                                    else
                                    {
                                        targetNode = nodes[criteria.LookupIndex.Value];
                                    }
                                }
                                break;
                        }
                    }

                    if (targetNode != null)
                    {
                        // Dots in a relationship select become XPath steps, so Account.Name reads
                        // the nested element Account/Name.
                        var selectNode = targetNode.SelectSingleNode(select.Replace(".", "/"));
                        if (selectNode != null)
                        {
                            return selectNode.InnerText;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (WebException ex)
            {
                // When the error body carries a Salesforce error, it is rewrapped with the
                // lookup's type and filter; otherwise the original WebException is rethrown
                // unchanged.
                var webMessage = ProcessWebException(ex);
                if (!string.IsNullOrEmpty(webMessage))
                {
                    throw new Exception(string.Format("Failed to lookup {0} where {1}: {2}", criteria.Type, soqlWhere, webMessage));
                }
                throw;
            }
        }

        /// <summary>
        /// Maps each distinct key value to the Id of the record whose keyField holds it, querying
        /// in batches of 50 values. Keys with no match map to null. Returns an empty map when
        /// keyValues is empty or keyField is not among fieldDefinitions.
        /// </summary>
        public static Dictionary<string, string> LookupRecords(SalesforceOAuthConnection connection, string type, string keyField, List<string> keyValues, List<FieldDefinition> fieldDefinitions)
        {
            // ret maps value text as Salesforce returned it to an Id; lookups maps the caller's
            // key text to an Id and is the result.
            var ret = new Dictionary<string, string>();
            var lookups = new Dictionary<string, string>();

            if (keyValues.Count > 0)
            {
                var soqlQuery = new StringBuilder();
                bool hasWhere = false;
                if (keyField != "Id")
                {
                    // Id is always selected, and keyField is added only when it isn't Id, so the
                    // column is never listed twice.
                    soqlQuery.AppendFormat("SELECT {0}, {1} FROM {2}", "Id", keyField, type);
                }
                else
                {
                    soqlQuery.AppendFormat("SELECT {0} FROM {1}", "Id", type);
                }

                // Deleted records are excluded only when the object has an IsDeleted field;
                // hasWhere tells each batch whether to begin its filter with WHERE or AND.
                if (fieldDefinitions.FirstOrDefault(f => f.name == "IsDeleted") != null)
                {
                    soqlQuery.AppendFormat(" WHERE {0}=False", "IsDeleted");
                    hasWhere = true;
                }

                // Duplicates are dropped so no value is sent twice and each key appears once in
                // the result.
                keyValues = keyValues.Distinct().ToList();
                var keyfieldDef = fieldDefinitions.FirstOrDefault(f => f.name == keyField);
                if (keyfieldDef == null)
                {
                    return lookups;
                }
                // Ceiling division into pages of 50. Example: 120 keys give 120/50 = 2 with a
                // remainder of 20, so 3 pages of 50, 50 and 20 values.
                int pages = keyValues.Count / 50;
                if (keyValues.Count % 50 > 0)
                {
                    pages++;
                }

                for (int i = 0; i < pages; i++)
                {
                    var vals = keyValues.Skip(i * 50).Take(50).ToList();
                    // Each batch starts from a copy of the shared base query, so IN lists from
                    // earlier batches don't accumulate.
                    var query = new StringBuilder(soqlQuery.ToString());
                    if (!hasWhere)
                    {
                        query.Append(" WHERE");
                    }
                    else
                    {
                        query.Append(" AND");
                    }

                    query.AppendFormat(" {0} IN (", keyField);
                    // String and ID fields get quoted literals, while numeric and other types are
                    // written bare. Each value is escaped with SoqlEscape before any quotes are
                    // added.
                    var requiresQuotes = FieldValueRequiresQuotes(keyfieldDef);
                    for (int j = 0; j < vals.Count; j++)
                    {
                        if (j > 0)
                        {
                            query.Append(", ");
                        }
                        if (requiresQuotes)
                        {
                            query.Append("'");
                        }
                        query.Append(vals[j].SoqlEscape());
                        if (requiresQuotes)
                        {
                            query.Append("'");
                        }
                    }
                    query.Append(")");

                    try
                    {
                        string queryLocator = string.Empty;
                        do
                        {
                            string webRequestUrl;

                            if (string.IsNullOrEmpty(queryLocator))
                            {
                                // The whole query, including the IN list, is URL-encoded as the
                                // single q parameter.
                                webRequestUrl = string.Format("{0}/services/data/v{1}/query.xml?q={2}", connection.InstanceUrl, connection.ApiVersion, HttpUtility.UrlEncode(query.ToString()));
                            }
                            else
                            {
                                // Later pages use the relative nextRecordsUrl from the previous
                                // reply, appended to the instance URL with .xml added.
                                webRequestUrl = connection.InstanceUrl + queryLocator + ".xml";
                            }

                            WebRequest webRequest = WebRequest.Create(webRequestUrl);
                            webRequest.Method = "GET";
                            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);

                            using (Stream responseStream = webRequest.GetResponse().GetResponseStream())
                            {
                                var doc = new XmlDocument();
                                doc.Load(responseStream);
                                XmlNodeList nodes = doc.SelectNodes("QueryResult/records");

                                foreach (XmlNode node in nodes)
                                {
                                    // Each record must carry an Id element; a record without the
                                    // key field element is skipped.
                                    var sfId = node.SelectSingleNode("Id").InnerText;
                                    var sfFieldNode = node.SelectSingleNode(keyField);

                                    if (sfFieldNode != null)
                                    {
                                        var sfField = sfFieldNode.InnerText;
                                        // A later record with the same key value overwrites the
                                        // earlier Id.
                                        ret[sfField] = sfId;
                                    }
                                }

                                // The reply has no nextRecordsUrl element on the last page, which
                                // clears the locator and ends the loop.
                                var queryNode = doc.SelectSingleNode("QueryResult/nextRecordsUrl");
                                if (queryNode != null)
                                {
                                    queryLocator = queryNode.InnerText;
                                }
                                else
                                {
                                    queryLocator = string.Empty;
                                }
                            }
                        } while (!string.IsNullOrEmpty(queryLocator));
                    }
                    catch (WebException ex)
                    {
                        var webMessage = ProcessWebException(ex);
                        if (!string.IsNullOrEmpty(webMessage))
                        {
                            throw new Exception(string.Format("Failed to lookup the {0} records: {1}", type, webMessage));
                        }
                        throw;
                    }
                }

                // Find options we need to lookup manually
                foreach (var key in keyValues)
                {
                    // A key that doesn't exactly equal any returned value is matched by field
                    // type, because the returned text can differ from the key, such as an
                    // 18-character Id for a 15-character key, or 5.0 for 5.
                    if (!ret.ContainsKey(key))
                    {
                        KeyValuePair<string, string> foundKey = default(KeyValuePair<string, string>);
                        switch (keyfieldDef.type)
                        {
                            case "id":
                                if (key.Length == 15)
                                {
                                    // Match a 15 char id against the first 15 chars of the returned ids
                                    foundKey = ret.FirstOrDefault(k => k.Key.Substring(0, 15) == key);
                                }

                                break;
                            case "double":
                            case "percent":
                            case "currency":
                                // Numbers are compared by value: key 5 matches a returned 5.0
                                // because both parse to the same double. NumberStyles.Float
                                // accepts signs, a decimal point and exponents.
                                var keyDouble = double.Parse(key, System.Globalization.NumberStyles.Float);
                                foundKey = ret.FirstOrDefault(k => double.Parse(k.Key, System.Globalization.NumberStyles.Float) == keyDouble);
                                break;
                            case "int":
                                // int keys are parsed as long with Float style, so a key of 1e3
                                // parses as 1000 and matches a returned 1000.
                                var keyLong = long.Parse(key, System.Globalization.NumberStyles.Float);
                                foundKey = ret.FirstOrDefault(k => long.Parse(k.Key, System.Globalization.NumberStyles.Float) == keyLong);
                                break;
                        }

                        // When no manual match is found, foundKey is the default pair and the key
                        // maps to null. Field types other than id, double, percent, currency and
                        // int get no manual matching and also map to null.
                        lookups[key] = foundKey.Value;
                    }
                    else
                    {
                        lookups[key] = ret[key];
                    }
                }
            }

            return lookups;
        }

        /// <summary>
        /// Used when building SOQL literals. It returns true for string and ID SOAP types and also
        /// for a null definition, so a field without a definition gets quoted values.
        /// </summary>
        public static bool FieldValueRequiresQuotes(this FieldDefinition fieldDefinition)
        {
            return fieldDefinition == null || (fieldDefinition.soapType == "xsd:string" || fieldDefinition.soapType == "tns:ID");
        }

        public static DescribeGlobalResponse GetObjects(SalesforceOAuthConnection connection)
        {
            // The reply is requested as XML through the Accept header so it can be deserialized
            // with XmlSerializer.
            WebRequest webRequest = WebRequest.Create(string.Format("{0}/services/data/v{1}/sobjects", connection.InstanceUrl, connection.ApiVersion));
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);
            ((HttpWebRequest)webRequest).Accept = "application/xml";

            try
            {
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    {
                        // Built once with root DescribeGlobal and stored in the static field for
                        // later calls.
                        XmlSerializer xs = _describeGlobalSerializer ?? (_describeGlobalSerializer = new XmlSerializer(typeof(DescribeGlobalResponse), new XmlRootAttribute("DescribeGlobal")));
                        return (DescribeGlobalResponse)xs.Deserialize(responseStream);
                    }
                }
            }
            catch (WebException ex)
            {
                var webMessage = ProcessWebException(ex);
                if (!string.IsNullOrEmpty(webMessage))
                {
                    throw new Exception(string.Format("Failed to get the list of objects from Salesforce: {0}", webMessage));
                }
                throw;
            }
        }

        public static DescribeObjectResponse DescribeObject(SalesforceOAuthConnection connection, string sfObject)
        {
            // The object name is URL-encoded into the describe path.
            WebRequest webRequest = WebRequest.Create(string.Format("{0}/services/data/v{1}/sobjects/{2}/describe", connection.InstanceUrl, connection.ApiVersion, HttpUtility.UrlEncode(sfObject)));
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);
            ((HttpWebRequest)webRequest).Accept = "application/xml";

            try
            {
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    {
                        // The cached serializer for this object name expects a root element with
                        // that name.
                        XmlSerializer xs = GetDescribeSerializer(sfObject);
                        return (DescribeObjectResponse)xs.Deserialize(responseStream);
                    }
                }
            }
            catch (WebException ex)
            {
                var webMessage = ProcessWebException(ex);
                if (!string.IsNullOrEmpty(webMessage))
                {
                    throw new Exception(string.Format("Failed to get the description of the '{0}' object: {1}", sfObject, webMessage));
                }
                throw;
            }
        }

        /// <summary>
        /// Returns 'errorCode - message' from the first Errors/Error element of the failed
        /// response, for example 'INVALID_FIELD - No such column'. A missing response, a non-XML
        /// body or absent child elements all end in the empty catch and give null, which callers
        /// treat as a signal to rethrow the original exception.
        /// </summary>
        public static string ProcessWebException(WebException ex)
        {
            try
            {
                using (Stream responseStream = ex.Response.GetResponseStream())
                {
                    var doc = new XmlDocument();
                    doc.Load(responseStream);
                    XmlNode errorNode = doc.SelectSingleNode("Errors/Error");
                    if (errorNode != null)
                    {
                        string code = errorNode.SelectSingleNode("errorCode").InnerText;
                        string message = errorNode.SelectSingleNode("message").InnerText;
                        return code + " - " + message;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        public static string SoqlEscape(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Backslashes are doubled first, so the backslashes added before quotes aren't
                // doubled again. Example: O'Brien becomes O\'Brien and a\b becomes a\\b. Null or
                // empty input gives null.
                return value.Replace(@"\", @"\\").Replace("'", @"\'").Replace("\"", @"\""");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieve the User Info using the specified connection.
        /// </summary>
        /// <param name="connection">
        /// The <see cref="SalesforceOAuthConnection"/> to connect to Salesforce with.
        /// </param>
        /// <param name="url">
        /// This is the url to perform the HttpWebRequest against. The response is expected to be JSON.
        /// </param>
        /// <returns>
        /// The <see cref="UserInfo"/> deserialized from the response.
        /// </returns>
        public static UserInfo GetUserInfo(SalesforceOAuthConnection connection, string url)
        {
            // The whole body is read and deserialized from JSON. Web errors here propagate as
            // thrown, without the ProcessWebException wrapping.
            WebRequest webRequest = WebRequest.Create(url);
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);

            using (WebResponse webResponse = webRequest.GetResponse())
            {
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    using (StreamReader rdr = new StreamReader(responseStream))
                    {
                        JavaScriptSerializer jss = new JavaScriptSerializer();
                        return jss.Deserialize<UserInfo>(rdr.ReadToEnd());
                    }
                }
            }
        }

        /// <summary>
        /// Retrieve the Organisation name for the specified Organisation ID.
        /// </summary>
        /// <param name="connection">
        /// The <see cref="SalesforceOAuthConnection"/> to connect to Salesforce with.
        /// </param>
        /// <param name="organisationId">
        /// This is the id of the organisation retrieved from the Salesforce Server.
        /// </param>
        /// <returns>
        /// The <see cref="string"/> return value is the name of the organisation, or an empty string if none was found.
        /// </returns>
        public static string GetOrganisationName(SalesforceOAuthConnection connection, string organisationId)
        {
            // The Id is escaped for SOQL and then URL-encoded before it goes between the quotes.
            // Errors here also propagate unwrapped.
            WebRequest webRequest = WebRequest.Create(string.Format("{0}/services/data/v{1}/query.xml?q=SELECT Name FROM Organization WHERE Id = '{2}'", connection.InstanceUrl, connection.ApiVersion, HttpUtility.UrlEncode(organisationId.SoqlEscape())));
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "OAuth " + connection.AccessToken);

            using (WebResponse webResponse = webRequest.GetResponse())
            {
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    var doc = new XmlDocument();
                    doc.Load(responseStream);
                    XmlNodeList nodes = doc.SelectNodes("QueryResult/records");

                    if (nodes.Count > 0)
                    {
                        // Only the first record's Name is used, and that record must contain a
                        // Name element.
                        return nodes[0].SelectSingleNode("Name").InnerText;
                    }

                    return string.Empty;
                }
            }
        }

        #endregion Methods 
    }
}
