using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EskimoApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.SAAS.Eskimo.Tests
{
    /// <summary>
    /// The Eskimo stand-in as https://api.eskimo.test (an /etc/hosts name for 127.0.0.1) and the
    /// connections a user would save.
    /// </summary>
    public static class EskimoAccount
    {
        static EskimoStandIn _api;

        public static EskimoConnection Valid, WrongPassword;

        /// <summary>The stand-in with an empty account.</summary>
        public static EskimoStandIn Start()
        {
            if (_api == null)
            {
                _api = new EskimoStandIn("till@shop.test", "s3cret");
                WorkflowHost.InitDatabases();
                Valid = Save(new EskimoConnection { Username = "till@shop.test", Password = "s3cret" });
                WrongPassword = Save(new EskimoConnection { Username = "till@shop.test", Password = "guess" });
            }
            _api.Reset();
            return _api;
        }

        static EskimoConnection Save(EskimoConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Eskimo " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static JObject Json(object value) => JObject.FromObject(value);

        public static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
