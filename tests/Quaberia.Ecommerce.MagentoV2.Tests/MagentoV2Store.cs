using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MagentoV2Api;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Quaberia.Ecommerce.MagentoV2.Tasks;
using Quaberia.Tests.Shared;

namespace Quaberia.Ecommerce.MagentoV2.Tests
{
    /// <summary>
    /// The Magento 2 stand-in on 127.0.0.1, the working directory with its database and truth
    /// store, and the connections a user would save for the store: one signed in with the admin
    /// user (as the connection editor's Generate Token does), one holding a token the store no
    /// longer knows and no user to sign in again.
    /// </summary>
    public static class MagentoV2Store
    {
        public const string User = "quaberia-admin", Password = "Secret-123";
        static MagentoV2StandIn _store;

        public static MagentoV2Connection Connection, WrongToken;

        /// <summary>The stand-in with an empty store.</summary>
        public static MagentoV2StandIn Start()
        {
            if (_store == null)
            {
                _store = new MagentoV2StandIn(User, Password);
                WorkflowHost.InitDatabases(truth: true);
            }
            _store.Reset();
            Connection = new MagentoV2Connection { Url = _store.Url, Username = User, Password = Password };
            Connection.RefreshToken(User, Password);
            Save(Connection);
            WrongToken = Save(new MagentoV2Connection { Url = _store.Url, Token = "expired-token" });
            return _store;
        }

        public static MagentoV2Connection Save(MagentoV2Connection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Magento " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static JObject Json(object value) => JObject.FromObject(value);

        /// <summary>Sets the task's connection and its files in a new folder, the input holding the given records.</summary>
        public static void Files<T>(BaseMagentoV2UploadTask<T> task, string records, MagentoV2Connection connection = null) where T : BaseMagentoObject, new()
        {
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), $"<ArrayOf{typeof(T).Name}>{records}</ArrayOf{typeof(T).Name}>");
            task.ConnectionPointer = new ConnectionPointer<MagentoV2Connection>(connection ?? Connection);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));
        }

        public static void Output<T>(BaseMagentoV2DownloadTask<T> task, MagentoV2Connection connection = null) where T : BaseMagentoObject
        {
            task.ConnectionPointer = new ConnectionPointer<MagentoV2Connection>(connection ?? Connection);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task.GetType().Name), "output.xml"));
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;

        public static string[] Errors(QuaberiaObject failFile) => Records(failFile).SelectMany(r => r.Elements("errors").Elements("error").Select(e => e.Value("description"))).ToArray();
    }
}
