// Stands in for the Sage Intacct SDK's client: the sign-in settings, the client that sends
// functions in one XML API request (control block, login, content) to the gateway over https, the
// response with one result per function, and the exceptions for refused requests and failed results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Intacct.SDK.Exceptions;
using Intacct.SDK.Functions;
using Intacct.SDK.Xml;
using Intacct.SDK.Xml.Response;

namespace Intacct.SDK
{
    public class ClientConfig
    {
        public string SenderId { get; set; }
        public string SenderPassword { get; set; }
        public string CompanyId { get; set; }
        public string UserId { get; set; }
        public string UserPassword { get; set; }
    }

    public class OnlineClient
    {
        /// <summary>The XML API gateway.</summary>
        private const string Endpoint = "https://api.intacct.com/ia/xml/xmlgw.phtml";

        private readonly ClientConfig _config;

        public OnlineClient(ClientConfig config)
        {
            _config = config;
        }

        /// <summary>Sends one function; a failed result faults the task with a ResultException.</summary>
        public Task<OnlineResponse> Execute(IFunction function)
        {
            return Task.Run(() =>
            {
                var response = Send(new List<IFunction> { function });
                response.Results[0].EnsureStatusSuccess();
                return response;
            });
        }

        /// <summary>Sends the functions in one request; each result says how its function went.</summary>
        public Task<OnlineResponse> ExecuteBatch(List<IFunction> functions)
        {
            return Task.Run(() => Send(functions));
        }

        private OnlineResponse Send(List<IFunction> functions)
        {
            var content = new XElement("content", functions.Select(f => f.ToXElement()));
            var request = new XDocument(new XDeclaration("1.0", "UTF-8", null), new XElement("request",
                new XElement("control",
                    new XElement("senderid", _config.SenderId),
                    new XElement("password", _config.SenderPassword),
                    new XElement("controlid", DateTime.UtcNow.ToString("o")),
                    new XElement("uniqueid", "false"),
                    new XElement("dtdversion", "3.0"),
                    new XElement("includewhitespace", "false")),
                new XElement("operation", new XAttribute("transaction", "false"),
                    new XElement("authentication", new XElement("login",
                        new XElement("userid", _config.UserId),
                        new XElement("companyid", _config.CompanyId),
                        new XElement("password", _config.UserPassword))),
                    content)));

            var http = (HttpWebRequest)WebRequest.Create(Endpoint);
            http.Method = "POST";
            http.ContentType = "application/xml";
            var body = Encoding.UTF8.GetBytes(request.Declaration + request.ToString(SaveOptions.DisableFormatting));
            using (var stream = http.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            string text;
            try
            {
                using (var reply = (HttpWebResponse)http.GetResponse())
                using (var reader = new StreamReader(reply.GetResponseStream()))
                {
                    text = reader.ReadToEnd();
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse failed)
            {
                throw new ResponseException($"Request failed with HTTP status {(int)failed.StatusCode}", new List<string>());
            }
            return new OnlineResponse(XDocument.Parse(text).Root);
        }
    }
}

namespace Intacct.SDK.Xml
{
    /// <summary>Writes functions and filters as the XML they are sent as.</summary>
    public class IaXmlWriter
    {
        private readonly XmlWriter _writer;

        public IaXmlWriter(Stream stream, XmlWriterSettings settings)
        {
            _writer = XmlWriter.Create(stream, settings);
        }

        internal IaXmlWriter(XmlWriter writer)
        {
            _writer = writer;
        }

        public void WriteElement(XElement element) => element.WriteTo(_writer);

        public void Flush() => _writer.Flush();
    }

    public class OnlineResponse
    {
        public List<Result> Results { get; } = new List<Result>();

        /// <summary>Reads a response; a refused sender or login throws, listing the errors given.</summary>
        public OnlineResponse(XElement response)
        {
            var control = response.Element("control");
            if ((string)control?.Element("status") != "success")
            {
                throw ResponseException.From("Response control status failure", response.Element("errormessage"));
            }
            var operation = response.Element("operation");
            var authentication = operation?.Element("authentication");
            if ((string)authentication?.Element("status") != "success")
            {
                throw ResponseException.From("Response authentication status failure", operation?.Element("errormessage"));
            }
            Results.AddRange(operation.Elements("result").Select(r => new Result(r)));
        }
    }
}

namespace Intacct.SDK.Xml.Response
{
    public class Result
    {
        public string Status { get; }
        public string Function { get; }
        public string ControlId { get; }
        public string ListType { get; }
        public int Count { get; }
        public int TotalCount { get; }
        public int NumRemaining { get; }
        public string Key { get; }
        public List<XElement> Data { get; } = new List<XElement>();
        public List<string> Errors { get; } = new List<string>();

        public Result(XElement result)
        {
            Status = (string)result.Element("status");
            Function = (string)result.Element("function");
            ControlId = (string)result.Element("controlid");
            Key = (string)result.Element("key");
            var data = result.Element("data");
            if (data != null)
            {
                ListType = (string)data.Attribute("listtype");
                Data.AddRange(data.Elements());
                Count = (int?)data.Attribute("count") ?? Data.Count;
                TotalCount = (int?)data.Attribute("totalcount") ?? Count;
                NumRemaining = (int?)data.Attribute("numremaining") ?? 0;
            }
            Errors.AddRange(ResponseException.Messages(result.Element("errormessage")));
        }

        public void EnsureStatusSuccess()
        {
            if (Status != "success")
            {
                throw new ResultException($"Result status: {Status} for Control ID: {ControlId} - {string.Join(" ", Errors)}", Errors);
            }
        }
    }
}

namespace Intacct.SDK.Exceptions
{
    public class ResponseException : Exception
    {
        public List<string> Errors { get; }

        public ResponseException(string message, List<string> errors) : base(message)
        {
            Errors = errors;
        }

        internal static ResponseException From(string message, XElement errorMessage)
        {
            var errors = Messages(errorMessage);
            return new ResponseException(errors.Count == 0 ? message : message + " - " + string.Join(" ", errors), errors);
        }

        /// <summary>One text per error: its description, further description and correction.</summary>
        internal static List<string> Messages(XElement errorMessage)
        {
            return errorMessage?.Elements("error").Select(e => string.Join(" ", new[] { "description", "description2", "correction" }
                .Select(n => ((string)e.Element(n) ?? "").Trim()).Where(t => t.Length > 0))).ToList() ?? new List<string>();
        }
    }

    public class ResultException : ResponseException
    {
        public ResultException(string message, List<string> errors) : base(message, errors)
        {
        }
    }
}
