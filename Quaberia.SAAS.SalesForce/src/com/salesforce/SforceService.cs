using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;

namespace Quaberia.SAAS.SalesForce.com.salesforce
{
    /// <summary>
    /// Client of the Salesforce SOAP API (partner WSDL): login, query, queryMore, create and update,
    /// sent as SOAP 1.1 envelopes to Url. A SOAP fault becomes a SoapException.
    /// </summary>
    public class SforceService : IDisposable
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string PartnerNamespace = "urn:partner.soap.sforce.com";
        private const string SObjectNamespace = "urn:sobject.partner.soap.sforce.com";

        public string Url { get; set; }

        public SessionHeader SessionHeaderValue { get; set; }

        public LoginResult login(string username, string password)
        {
            var result = Call("login", w =>
            {
                w.WriteElementString("username", PartnerNamespace, username);
                w.WriteElementString("password", PartnerNamespace, password);
            });
            return new LoginResult
            {
                passwordExpired = Text(result, "passwordExpired") == "true",
                serverUrl = Text(result, "serverUrl"),
                sessionId = Text(result, "sessionId")
            };
        }

        public QueryResult query(string queryString)
        {
            return ReadQueryResult(Call("query", w => w.WriteElementString("queryString", PartnerNamespace, queryString)));
        }

        public QueryResult queryMore(string queryLocator)
        {
            return ReadQueryResult(Call("queryMore", w => w.WriteElementString("queryLocator", PartnerNamespace, queryLocator)));
        }

        public SaveResult[] create(sObject[] sObjects)
        {
            return Save("create", sObjects);
        }

        public SaveResult[] update(sObject[] sObjects)
        {
            return Save("update", sObjects);
        }

        public void Dispose()
        {
        }

        private SaveResult[] Save(string operation, sObject[] sObjects)
        {
            var results = CallAll(operation, w =>
            {
                foreach (var record in sObjects)
                {
                    w.WriteStartElement("sObjects", PartnerNamespace);
                    w.WriteElementString("type", SObjectNamespace, record.type);
                    if (!string.IsNullOrEmpty(record.Id))
                    {
                        w.WriteElementString("Id", SObjectNamespace, record.Id);
                    }
                    foreach (var field in record.Any ?? new XmlElement[0])
                    {
                        w.WriteElementString(field.LocalName, SObjectNamespace, field.InnerText);
                    }
                    w.WriteEndElement();
                }
            });
            return results.Select(r => new SaveResult
            {
                id = Text(r, "id"),
                success = Text(r, "success") == "true"
            }).ToArray();
        }

        private static QueryResult ReadQueryResult(XmlElement result)
        {
            return new QueryResult
            {
                done = Text(result, "done") == "true",
                queryLocator = Text(result, "queryLocator"),
                size = int.Parse(Text(result, "size") ?? "0"),
                records = result.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "records").Select(ReadRecord).ToArray()
            };
        }

        /// <summary>
        /// A record of a query result: its type and Id elements, and the fields after them as the
        /// partner WSDL's xsd:any holds them (sf:Name, and sf:Id again when it was selected).
        /// </summary>
        private static sObject ReadRecord(XmlElement element)
        {
            var children = element.ChildNodes.OfType<XmlElement>().ToList();
            var type = children.FirstOrDefault(f => f.LocalName == "type");
            var id = children.FirstOrDefault(f => f.LocalName == "Id");
            return new sObject
            {
                type = type?.InnerText,
                Id = id == null || id.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true" ? null : id.InnerText,
                Any = children.Where(f => f != type && f != id).ToArray()
            };
        }

        private XmlElement Call(string operation, Action<XmlWriter> writeBody)
        {
            return CallAll(operation, writeBody).FirstOrDefault();
        }

        /// <summary>Sends the operation and returns the result elements of its response.</summary>
        private XmlElement[] CallAll(string operation, Action<XmlWriter> writeBody)
        {
            var envelope = new StringBuilder();
            using (var w = XmlWriter.Create(envelope, new XmlWriterSettings { Encoding = Encoding.UTF8 }))
            {
                w.WriteStartElement("soapenv", "Envelope", SoapNamespace);
                w.WriteAttributeString("xmlns", "urn", null, PartnerNamespace);
                w.WriteAttributeString("xmlns", "sf", null, SObjectNamespace);
                if (SessionHeaderValue != null)
                {
                    w.WriteStartElement("Header", SoapNamespace);
                    w.WriteStartElement("SessionHeader", PartnerNamespace);
                    w.WriteElementString("sessionId", PartnerNamespace, SessionHeaderValue.sessionId);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteStartElement("Body", SoapNamespace);
                w.WriteStartElement(operation, PartnerNamespace);
                writeBody(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }

            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"\"");
            var body = Encoding.UTF8.GetBytes(envelope.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            var document = new XmlDocument();
            try
            {
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    document.Load(stream);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var stream = ex.Response.GetResponseStream())
                {
                    document.Load(stream);
                }
                var fault = document.GetElementsByTagName("Fault", SoapNamespace).OfType<XmlElement>().FirstOrDefault();
                if (fault == null)
                {
                    throw;
                }
                throw new SoapException(Text(fault, "faultstring"), new XmlQualifiedName(Text(fault, "faultcode") ?? "soapenv:Server"));
            }
            var operationResponse = document.GetElementsByTagName(operation + "Response", PartnerNamespace).OfType<XmlElement>().First();
            return operationResponse.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "result").ToArray();
        }

        private static string Text(XmlElement parent, string name)
        {
            var element = parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name);
            if (element == null || element.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true")
            {
                return null;
            }
            return element.InnerText;
        }
    }

    public class SessionHeader
    {
        public string sessionId { get; set; }
    }

    public class LoginResult
    {
        public bool passwordExpired { get; set; }

        public string serverUrl { get; set; }

        public string sessionId { get; set; }
    }

    public class QueryResult
    {
        public bool done { get; set; }

        public string queryLocator { get; set; }

        public sObject[] records { get; set; }

        public int size { get; set; }
    }

    /// <summary>
    /// A record as the partner WSDL sends it: its type, Id and the other fields as elements.
    /// </summary>
    public class sObject
    {
        public string type { get; set; }

        public string Id { get; set; }

        public XmlElement[] Any { get; set; }
    }

    public class SaveResult
    {
        public string id { get; set; }

        public bool success { get; set; }
    }
}
