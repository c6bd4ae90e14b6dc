// Stand-in for the caller of PayPal's SOAP SDK: Call(operation, request) sends the request as a SOAP
// envelope, with the profile's credentials in the RequesterCredentials header, to the endpoint of the
// profile's environment, and reads the answer into the operation's response type. A call that does
// not reach the server is tried again up to the profile's MaximumRetries times.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using com.paypal.sdk.profiles;

namespace com.paypal.sdk.services
{
    public class CallerServices
    {
        public const string Namespace = "urn:ebay:api:PayPalAPI";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Api = Namespace;

        public IAPIProfile APIProfile { get; set; }

        public object Call(string operation, object request)
        {
            var host = APIProfile.Environment == "sandbox" ? "api-3t.sandbox.paypal.com" : "api-3t.paypal.com";
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Header", new XElement(Api + "RequesterCredentials", new XElement(Api + "Credentials",
                    new XElement(Api + "Username", APIProfile.APIUsername),
                    new XElement(Api + "Password", APIProfile.APIPassword),
                    new XElement(Api + "Signature", APIProfile.APISignature)))),
                new XElement(Soap + "Body", new XElement(Api + (operation + "Req"), ToXml(request, Api + (operation + "Request")))));
            var body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));

            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    var web = (HttpWebRequest)WebRequest.Create($"https://{host}/2.0/");
                    web.Method = "POST";
                    web.ContentType = "text/xml; charset=utf-8";
                    web.Headers["SOAPAction"] = "\"\"";
                    using (var stream = web.GetRequestStream()) stream.Write(body, 0, body.Length);
                    string text;
                    using (var response = (HttpWebResponse)web.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream())) text = reader.ReadToEnd();
                    var answer = XDocument.Parse(text).Root.Element(Soap + "Body").Elements().First();
                    var type = typeof(CallerServices).Assembly.GetType("com.paypal.soap.api." + operation + "ResponseType", true);
                    return new XmlSerializer(type, new XmlRootAttribute(answer.Name.LocalName) { Namespace = Namespace }).Deserialize(answer.CreateReader());
                }
                catch (WebException ex) when (ex.Response == null && attempt < APIProfile.MaximumRetries)
                {
                }
            }
        }

        private static XElement ToXml(object value, XName name)
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                new XmlSerializer(value.GetType(), new XmlRootAttribute(name.LocalName) { Namespace = name.NamespaceName }).Serialize(writer, value);
            }
            return document.Root;
        }
    }
}
