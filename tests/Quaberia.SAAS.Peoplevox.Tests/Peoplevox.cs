using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PeoplevoxApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.SAAS.Peoplevox.Tests
{
    /// <summary>
    /// The Peoplevox stand-in of client "qtest" with the data templates and reports the tasks use
    /// (their columns as the records' fields name them), the working directory with its databases
    /// and truth store as the program's startup makes them, and a saved connection to it.
    /// </summary>
    public static class Peoplevox
    {
        static PeoplevoxStandIn _warehouse;

        public static PeoplevoxStandIn Start()
        {
            if (_warehouse == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                var pvx = new PeoplevoxStandIn("qtest", "integrator", "pvx-pass");
                pvx.Template("Customers", Columns<Customer>(), new[] { "Reference" });
                pvx.Template("Customer addresses", Columns<CustomerAddress>(), new[] { "CustomerReference", "AddressLine1" })
                    .References["CustomerReference"] = Tuple.Create("Customers", "Reference");
                pvx.Template("Item types", Columns<ItemType>(), new[] { "ItemCode" }, new[] { "ItemCode", "Name" });
                pvx.Template("Item type groups", Columns<ItemTypeGroup>(), new[] { "Name" });
                var kittings = pvx.Template("Item type kittings", Columns<ItemTypeKitting>(), new[] { "ParentItemCode", "ChildItemCode" });
                kittings.References["ParentItemCode"] = Tuple.Create("Item types", "ItemCode");
                kittings.References["ChildItemCode"] = Tuple.Create("Item types", "ItemCode");
                pvx.Template("Purchase orders", Columns<PurchaseOrder>(), new[] { "PurchaseOrderNumber" });
                pvx.Template("Purchase order items", Columns<PurchaseOrderItem>(), new[] { "PurchaseOrderNumber", "Line" })
                    .References["ItemCode"] = Tuple.Create("Item types", "ItemCode");
                pvx.Template("Sales orders", Columns<SalesOrder>(), new[] { "SalesOrderNumber" });
                pvx.Template("Sales order items", Columns<SalesOrderItem>(), new[] { "SalesOrderNumber", "Line" });
                pvx.Template("Goods in summary", Columns<GoodsIn>());
                pvx.Template("Despatch summary", Columns<Despatch>()).FilterNames["D.EndTimestamp"] = "Despatch date";
                pvx.Template("Returns summary", Columns<Return>());
                pvx.Template("Item movement history", Columns<ItemMovement>());
                pvx.Template("Item availability latest reconciliation", Columns<Item>());
                pvx.Template("Carriers", new[] { "Name", "Reference" }, new[] { "Reference" });
                pvx.Template("Incremental Changes Report V1", new[] { "Item code", "Item current available quantity", "Incremental change ID", "Timestamp", "Site reference" });
                pvx.Template("Item inventory summary all sites", Columns<InventorySummary>());
                pvx.Template("Item inventory summary", Columns<InventorySummary>());
                pvx.Template("Sites", Columns<Site>(), new[] { "Reference" });
                pvx.Template("Service types", Columns<ServiceType>(), new[] { "Code" });
                _warehouse = pvx;
            }
            _warehouse.Reset();
            return _warehouse;
        }

        /// <summary>A template's columns: the record's CSV fields, an underscore read as a space.</summary>
        public static string[] Columns<T>() where T : class => new FileHelpers.FileHelperEngine<T>().Options.FieldsNames.Where(f => f != "ExternalId").Select(f => f.Replace('_', ' ')).ToArray();

        public static ConnectionPointer<PeoplevoxConnection> Connection(string password = "pvx-pass")
        {
            var connection = new PeoplevoxConnection { ClientId = "qtest", Username = "integrator", Password = password, Website = _warehouse.Website, TimeZoneInfoId = "Europe/London", Title = "Peoplevox " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return new ConnectionPointer<PeoplevoxConnection>(connection);
        }

        public static QuaberiaObject NewFile(string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder("Peoplevox"), name);
            if (content != null) File.WriteAllText(path, content);
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        public static XElement[] Records(QuaberiaObject file) => File.Exists((string)file.Value) ? XElement.Load((string)file.Value).Elements().ToArray() : new XElement[0];
    }
}
