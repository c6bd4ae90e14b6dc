using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using ShopifyAPIAdapterLibrary;
using ShopifyApi;

namespace Quaberia.Ecommerce.Shopify.Tests
{
    /// <summary>
    /// The Shopify stand-in as https://quaberia-test.myshopify.com (an /etc/hosts name for
    /// 127.0.0.1), the working directory with its database and truth store as the program's
    /// startup makes them, and the connections a user would save for the shop.
    /// </summary>
    public static class ShopifyShop
    {
        public const string Name = "quaberia-test";
        static ShopifyStandIn _shop;

        public static BaseShopifyConnection CustomApp, PrivateApp, WrongToken, WrongPassword;

        /// <summary>The stand-in with an empty shop.</summary>
        public static ShopifyStandIn Start()
        {
            if (_shop == null)
            {
                _shop = new ShopifyStandIn(Name, "app-key", "app-secret");
                WorkflowHost.InitDatabases(truth: true);
                CustomApp = Save(new ShopifyCustomAppConnection { Subdomain = Name, AccessToken = _shop.AccessToken });
                PrivateApp = Save(new ShopifyConnection { ShopName = $"https://{Name}.myshopify.com/admin", ApiKey = "app-key", ApiPassword = "app-secret" });
                WrongToken = Save(new ShopifyCustomAppConnection { Subdomain = Name, AccessToken = "shpat_0000" });
                WrongPassword = Save(new ShopifyConnection { ShopName = Name, ApiKey = "app-key", ApiPassword = "guess" });
            }
            _shop.Reset();
            return _shop;
        }

        static T Save<T>(T connection) where T : Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Shopify " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static JObject Json(object value) => JObject.FromObject(value);

        public static JObject Location(this ShopifyStandIn shop, string name) => shop.Store.Add("locations", Json(new { name, active = true }));

        /// <summary>Sets the task's connection and its files in a new folder, the input holding the given records.</summary>
        public static void Files<TRecord>(BaseUploadTask<TRecord> task, string root, string records, BaseShopifyConnection connection = null) where TRecord : Model.BaseShopifyObject
        {
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), $"<{root}>{records}</{root}>");
            task.ConnectionPointer = new ConnectionPointer<BaseShopifyConnection>(connection ?? CustomApp);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));
        }

        public static void Output<TRecord, TList>(BaseDownloadTask<TRecord, TList> task, BaseShopifyConnection connection = null) where TRecord : Model.BaseShopifyObject, new() where TList : Model.BaseListResponse<TRecord>, new()
        {
            task.ConnectionPointer = new ConnectionPointer<BaseShopifyConnection>(connection ?? CustomApp);
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task.GetType().Name), "output.xml"));
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string name) => record.Descendants(name).FirstOrDefault()?.Value;
    }
}
