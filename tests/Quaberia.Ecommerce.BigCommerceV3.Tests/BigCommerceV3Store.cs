using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BigCommerceV3Api;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Tasks;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.BigCommerceV3.Tests
{
    /// <summary>
    /// The BigCommerce stand-in as https://api.bigcommerce.com (an /etc/hosts name for 127.0.0.1),
    /// the working directory with its database and truth store, and the connections a user would
    /// save for the store.
    /// </summary>
    public static class BigCommerceV3Store
    {
        public const string Hash = "qb3test";
        static BigCommerceV3StandIn _store;

        public static BigCommerceV3Connection Connection, WrongToken, OtherStore;

        /// <summary>The stand-in with an empty store.</summary>
        public static BigCommerceV3StandIn Start()
        {
            if (_store == null)
            {
                _store = new BigCommerceV3StandIn(Hash, "token-1234");
                WorkflowHost.InitDatabases(truth: true);
                Connection = Save(new BigCommerceV3Connection { StoreHash = Hash, ClientId = "client-1", AccessToken = "token-1234" });
                WrongToken = Save(new BigCommerceV3Connection { StoreHash = Hash, ClientId = "client-1", AccessToken = "token-0000" });
                OtherStore = Save(new BigCommerceV3Connection { StoreHash = "other", ClientId = "client-1", AccessToken = "token-1234" });
            }
            _store.Reset();
            return _store;
        }

        static BigCommerceV3Connection Save(BigCommerceV3Connection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "BigCommerce " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static JObject Json(object value) => JObject.FromObject(value);

        /// <summary>Sets the task's connection and its files in a new folder, the input holding the given records.</summary>
        public static void Files<TRecord, TResponse>(BaseImportTask<TRecord, TResponse> task, string root, string records)
            where TRecord : BaseFilterableBigCommerceObject, new() where TResponse : IApiResponse<TRecord>, new()
        {
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), $"<{root}>{records}</{root}>");
            task.ConnectionPointer = new ConnectionPointer<BigCommerceV3Connection>(Connection);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));
        }

        public static void Output<TRecord, TResponse>(BaseExportTask<TRecord, TResponse> task, BigCommerceV3Connection connection = null)
            where TRecord : BaseBigCommerceObject, new() where TResponse : IApiResponse<TRecord>, new()
        {
            task.ConnectionPointer = new ConnectionPointer<BigCommerceV3Connection>(connection ?? Connection);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task.GetType().Name), "output.xml"));
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
