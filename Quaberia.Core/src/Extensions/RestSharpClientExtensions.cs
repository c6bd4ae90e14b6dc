/*
 * Adds RestSharp helpers: a User-Agent default header, and optional saving of requests and
 * responses as indented XML files in the active workflow's working directory. XmlSerializer
 * instances are cached in a static concurrent dictionary shared by all threads, keyed by payload
 * type and root element name.
 */
using System;
using System.Xml;
using System.Collections.Concurrent;
using RestSharp;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Extensions {
    public static class RestSharpClientExtensions {
        private const String UserAgentHeaderName = "User-Agent";

        /// <summary>
        /// XmlSerializer constructors that take an XmlRootAttribute are not cached by the
        /// framework, and each builds a new dynamic assembly, so one instance is kept per type and
        /// root name.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, String>, XmlSerializer> Serializers = new ConcurrentDictionary<Tuple<Type, String>, XmlSerializer>();

        private static XmlSerializer GetSerializer(Type type, String rootName) {
            // Under contention GetOrAdd may run the factory more than once, but only one
            // serializer is stored and returned.
            return Serializers.GetOrAdd(Tuple.Create(type, rootName), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
        }

        public static void SaveToFile(this RestRequest request, IQuaberiaRestClient client, String system) {
            // The resource path and the word "request" both go into the file name and the XML root
            // name.
            SaveAPIDataToFile((SerializableRestSharpRequest)request, client, request.Resource, system, "request");
        }

        public static void SaveToFile(this RestResponse response, IQuaberiaRestClient client, String system) {
            SaveAPIDataToFile((SerializableRestSharpResponse)response, client, response.Request.Resource, system, "response");
        }

        public static void SetupRestClientFromQuaberiaSettings(this RestClient restClient) {
            string restUserAgent = Settings.Instance.RestUserAgent;
            // A missing or whitespace-only setting falls back to a fixed product name followed by
            // the runtime version.
            if (String.IsNullOrWhiteSpace(restUserAgent)) {
                restClient.AddDefaultHeader(UserAgentHeaderName, String.Format("{0} {1}", "Quaberia Workflow", RunTime.GetVersion()));
            } else {
                restClient.AddDefaultHeader(UserAgentHeaderName, restUserAgent);
            }
        }

        private static void SaveAPIDataToFile(Object apiData, IQuaberiaRestClient client, String resource, String system, String type) {
            // Nothing is written without an active workflow, or when the client's
            // SaveAPIDataToFile flag is off.
            if (RunTime.ActiveWorkflow != null && client.SaveAPIDataToFile) {
                XmlWriterSettings wSettings = new XmlWriterSettings {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                // For system "My System", type "request" and resource "users", the name is
                // "my-system_request_users_<timestamp>.xml". The timestamp goes down to
                // ten-thousandths of a second, which keeps repeated calls apart.
                String filename = String.Format("{0}_{1}_{2}_{3:yyyyMMddHHmmssffff}.xml", system.Replace(" ", "-").ToLower(), type.ToLower(), resource.ToLower(), DateTime.Now);
                filename = filename.ReplaceInvalidCharactersInFilename("-");

                QuaberiaObject filePath = new QuaberiaObject(QuaberiaObjectType.FileValue, System.IO.Path.Combine(RunTime.ActiveWorkflow.WorkingDirectory, filename));

                try {
                    using (System.IO.Stream s = filePath.OpenWrite()) {
                        using (XmlWriter writer = XmlWriter.Create(s, wSettings)) {
                            // "My System" and "request" give the root "MySystemRequest".
                            // EncodeName escapes any characters that are not allowed in an XML
                            // name.
                            String rootName = system.Replace(" ", "") + (type[0].ToString().ToUpper() + type.Substring(1));
                            XmlSerializer serializer = GetSerializer(apiData.GetType(), System.Xml.XmlConvert.EncodeName(rootName));
                            serializer.Serialize(writer, apiData);
                        }
                    }
                } catch (Exception ex) {
                    // Failures are only logged as a warning, so saving can never break the API
                    // call itself.
                    RunTime.ActiveWorkflow.Log.Warning("Unable to save the API call to file.", ex);
                }
            }
        }
    }
}
