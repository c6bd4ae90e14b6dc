using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.StoreFeeder.Model;
using Quaberia.Tests.Shared;
using StoreFeederApi;

namespace Quaberia.Ecommerce.StoreFeeder.Tests
{
    /// <summary>
    /// The StoreFeeder stand-in as https://rest.storefeeder.com (an /etc/hosts name for 127.0.0.1),
    /// the working directory as the program's startup makes it, and the connections a user would save.
    /// </summary>
    public static class StoreFeederAccount
    {
        static StoreFeederStandIn _api;

        public static StoreFeederConnection Valid, WrongPassword, Expired;

        /// <summary>The stand-in with an empty account.</summary>
        public static StoreFeederStandIn Start()
        {
            if (_api == null)
            {
                _api = new StoreFeederStandIn("ann@shop.test", "s3cret", "api-key-1");
                WorkflowHost.InitDatabases();
                Valid = Save(new StoreFeederConnection { Username = "ann@shop.test", Password = "s3cret", ApiKey = "api-key-1" });
                WrongPassword = Save(new StoreFeederConnection { Username = "ann@shop.test", Password = "guess", ApiKey = "api-key-1" });
                // A token the API has expired while the connection still holds it as valid.
                Expired = Save(new StoreFeederConnection { Username = "ann@shop.test", Password = "s3cret", ApiKey = "api-key-1", AccessToken = _api.ExpiredToken(), ExpiryDate = DateTime.Now.AddHours(1) });
            }
            _api.Reset();
            return _api;
        }

        static StoreFeederConnection Save(StoreFeederConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "StoreFeeder " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static JObject Json(object value) => JObject.FromObject(value);

        public static QuaberiaObject File(string folder, string name) => new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, name));

        public static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
