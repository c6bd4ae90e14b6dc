// Stand-in for the Airbrake exception notifier library, which no registry serves. It writes an
// exception as an Airbrake notifier API v2 XML notice and posts it to the configured host.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Airbrake
{
    /// <summary>
    /// Sends exception notices to an Airbrake-compatible server.
    /// </summary>
    public class ExceptionHandler
    {
        private readonly string _url;
        private readonly string _apiKey;
        private readonly string _environmentName;

        /// <param name="useSsl">Posts over https when true.</param>
        /// <param name="host">The server's host name.</param>
        /// <param name="path">The notice path on the server, e.g. /notifier_api/v2/notices.</param>
        /// <param name="apiKey">The project's API key.</param>
        /// <param name="environmentName">The environment reported with each notice.</param>
        public ExceptionHandler(bool useSsl, string host, string path, string apiKey, string environmentName)
        {
            _url = (useSsl ? "https://" : "http://") + host + path;
            _apiKey = apiKey;
            _environmentName = environmentName;
        }

        /// <summary>
        /// Posts a notice for the exception, with the extra values as request variables. Throws
        /// when the server cannot be reached or refuses the notice.
        /// </summary>
        public void Send(Exception exception, List<KeyValuePair<string, string>> additionalInfo)
        {
            var notice = BuildNotice(exception, additionalInfo);

            var request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Timeout = 10000;

            using (var stream = request.GetRequestStream())
            {
                stream.Write(notice, 0, notice.Length);
            }

            using (request.GetResponse())
            {
            }
        }

        private byte[] BuildNotice(Exception exception, List<KeyValuePair<string, string>> additionalInfo)
        {
            using (var memory = new MemoryStream())
            {
                using (var xml = XmlWriter.Create(memory, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    xml.WriteStartElement("notice");
                    xml.WriteAttributeString("version", "2.3");
                    xml.WriteElementString("api-key", _apiKey);

                    xml.WriteStartElement("notifier");
                    xml.WriteElementString("name", "Airbrake");
                    xml.WriteElementString("version", "2.3");
                    xml.WriteElementString("url", _url);
                    xml.WriteEndElement();

                    xml.WriteStartElement("error");
                    xml.WriteElementString("class", exception.GetType().FullName);
                    xml.WriteElementString("message", exception.Message);
                    xml.WriteStartElement("backtrace");
                    foreach (var frame in new StackTrace(exception, true).GetFrames() ?? new StackFrame[0])
                    {
                        var method = frame.GetMethod();
                        xml.WriteStartElement("line");
                        xml.WriteAttributeString("method", method == null ? string.Empty : method.DeclaringType + "." + method.Name);
                        xml.WriteAttributeString("file", frame.GetFileName() ?? string.Empty);
                        xml.WriteAttributeString("number", frame.GetFileLineNumber().ToString());
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                    xml.WriteEndElement();

                    xml.WriteStartElement("request");
                    xml.WriteElementString("url", string.Empty);
                    xml.WriteElementString("component", string.Empty);
                    xml.WriteStartElement("cgi-data");
                    foreach (var info in additionalInfo ?? new List<KeyValuePair<string, string>>())
                    {
                        xml.WriteStartElement("var");
                        xml.WriteAttributeString("key", info.Key);
                        xml.WriteString(info.Value ?? string.Empty);
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                    xml.WriteEndElement();

                    xml.WriteStartElement("server-environment");
                    xml.WriteElementString("environment-name", _environmentName);
                    xml.WriteEndElement();

                    xml.WriteEndElement();
                }
                return memory.ToArray();
            }
        }
    }
}
