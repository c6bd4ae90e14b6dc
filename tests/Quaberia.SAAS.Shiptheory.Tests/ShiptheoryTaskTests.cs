using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Tasks;
using Quaberia.Tests.Shared;
using ShiptheoryApi;
using Xunit;

namespace Quaberia.SAAS.Shiptheory.Tests
{
    public class ShiptheoryTaskTests
    {
        static ShiptheoryStandIn _account;
        static ShiptheoryConnection SignedIn, WrongPassword;

        /// <summary>
        /// The stand-in as https://api.shiptheory.com (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database and truth store, and the connections a user would have saved.
        /// </summary>
        static ShiptheoryStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new ShiptheoryStandIn("warehouse@shop.test", "parcel-pass");
                SignedIn = Save(new ShiptheoryConnection { Email = "warehouse@shop.test", Password = "parcel-pass" });
                WrongPassword = Save(new ShiptheoryConnection { Email = "warehouse@shop.test", Password = "guess" });
            }
            _account.Reset();
            return _account;
        }

        static ShiptheoryConnection Save(ShiptheoryConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Shiptheory " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string Error(XElement record) => (string)record.Element("Errors").Element("Error").Element("Message");

        static JObject Shipment(string reference, JObject service, string country, string channel) => new JObject
        {
            ["reference"] = reference, ["channel_name"] = channel, ["delivery_service"] = service["id"],
            ["recipient"] = new JObject { ["lastname"] = "Reid", ["address_line_1"] = "1 Quay St", ["city"] = "Leith", ["postcode"] = "EH6 6AA", ["country"] = country }
        };

        const string Recipient = "<Recipient><Lastname>Reid</Lastname><AddressLine1>1 Quay St</AddressLine1><City>Leith</City><Postcode>EH6 6AA</Postcode><Country>GB</Country></Recipient>";

        [Fact]
        public void ImportShipmentsBooksThemWithServicesAndPackagesFoundByNameAndFailsTheRestWithTheirReasons()
        {
            var account = Start();
            var tracked = account.AddService("Royal Mail", "Tracked 24", "Signature");
            var nextDay = account.AddService("DPD", "Next Day");
            var small = account.AddPackageSize("Small Parcel", 30, 20, 10);
            var medium = account.AddPackageSize("Medium Parcel", 45, 35, 20);
            var import = new ImportShipments
            {
                ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>(SignedIn),
                PreventReprocessing = true,
                InputFile = NewFile("ImportShipments", "shipments.xml", "<Shipments>" +
                    "<Shipment><ExternalId>ORD-1</ExternalId><Reference>SO-1</Reference><DeliveryServiceCarrier> royal mail</DeliveryServiceCarrier><DeliveryServiceName>TRACKED 24</DeliveryServiceName>" +
                    "<ShipmentDetail><Weight>1.5</Weight><EnhancementName>signature</EnhancementName></ShipmentDetail>" + Recipient +
                    "<Products><Product><Name>Mug</Name><Sku>MUG-1</Sku><Qty>2</Qty></Product></Products><Packages><Package><Name>small parcel</Name><Weight>1.5</Weight></Package></Packages></Shipment>" +
                    $"<Shipment><Reference>SO-2</Reference><DeliveryServiceId>{nextDay["id"]}</DeliveryServiceId>" + Recipient + $"<Packages><Package><Id>{medium["id"]}</Id></Package></Packages></Shipment>" +
                    "<Shipment><Reference>SO-3</Reference><DeliveryServiceCarrier>Parcelforce</DeliveryServiceCarrier><DeliveryServiceName>48</DeliveryServiceName>" + Recipient + "</Shipment>" +
                    $"<Shipment><Reference>SO-4</Reference><DeliveryServiceId>{nextDay["id"]}</DeliveryServiceId>" + Recipient.Replace("<Postcode>EH6 6AA</Postcode>", "") + "</Shipment>" +
                    $"<Shipment><Reference>SO-5</Reference><DeliveryServiceId>{nextDay["id"]}</DeliveryServiceId>" + Recipient + "<Packages><Package><Weight>2</Weight></Package></Packages></Shipment>" +
                    "</Shipments>"),
                SuccessFile = NewFile("ImportShipments", "success.xml"),
                FailFile = NewFile("ImportShipments", "fail.xml")
            };

            var workflow = WorkflowHost.Save("shiptheory-import-shipments", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var booked = account.Store["shipments"];
            Assert.Equal(new[] { "SO-1", "SO-2" }, booked.Select(s => (string)s["reference"]));
            Assert.Equal((long)tracked["id"], (long)booked[0]["delivery_service"]);
            Assert.Equal((long)tracked["enhancements"][0]["id"], (long)booked[0]["shipment_detail"]["enhancement_id"]);
            Assert.Equal((long)small["id"], (long)booked[0]["packages"][0]["id"]);
            Assert.Equal("MUG-1", (string)booked[0]["products"][0]["sku"]);
            Assert.Equal((long)medium["id"], (long)booked[1]["packages"][0]["id"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(booked.Select(s => (string)s["shipment_detail"]["tracking_number"]), imported.Select(s => (string)s.Element("ShipmentDetail").Element("TrackingNumber")));
            Assert.Equal(new[] { "Royal Mail", "DPD" }, imported.Select(s => (string)s.Element("DeliveryServiceCarrier")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "SO-3", "SO-4", "SO-5" }, failed.Select(s => (string)s.Element("Reference")));
            Assert.Equal("Unable to find the carrier 'Parcelforce' in Shiptheory", Error(failed[0]));
            Assert.Equal("The recipient's postcode is required", Error(failed[1]));
            Assert.Equal("An Id or Name must be provided for each package", Error(failed[2]));
            // The services are read once for the run; the platform saw three bookings.
            Assert.Single(account.Requests, r => r.Path == "/v1/services");
            Assert.Equal(3, account.Requests.Count(r => r.Method == "POST" && r.Path == "/v1/shipments"));

            // A record the workflow already booked from the same source record is not booked again.
            File.WriteAllText((string)import.InputFile.Value, $"<Shipments><Shipment><ExternalId>ORD-1</ExternalId><Reference>SO-1b</Reference><DeliveryServiceId>{nextDay["id"]}</DeliveryServiceId>" + Recipient + "</Shipment></Shipments>");
            run = WorkflowHost.Run(workflow);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("The shipment with ExternalId 'ORD-1' has already been processed.", Error(Records(import.FailFile).Single()));
            Assert.Equal(2, account.Store["shipments"].Count);
        }

        [Fact]
        public void ExportShipmentsTakesThoseModifiedSinceTheLastRunOrAllByChannelPageByPageAndAWrongPasswordIsRefused()
        {
            var account = Start();
            var tracked = account.AddService("Royal Mail", "Tracked 24");
            var now = DateTime.UtcNow;
            account.AddShipment(Shipment("SO-1", tracked, "GB", "Shop"), now.AddDays(-3), now.AddDays(-1).AddHours(-2));
            account.AddShipment(Shipment("SO-2", tracked, "GB", "Shop"), now.AddDays(-3), now.AddDays(-1));
            account.AddShipment(Shipment("SO-3", tracked, "IE", "Market"), now.AddDays(-2), now.AddMinutes(-1));
            account.AddShipment(Shipment("SO-4", tracked, "GB", "Shop"), now.AddDays(-2), now.AddDays(-2));
            var export = new ExportShipments { ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>(SignedIn), OutputFile = NewFile("ExportShipments", "shipments.xml") };
            export.ExportSettings.DateTimeModified = now.AddDays(-1).AddHours(-1).ToLocalTime();

            var run = WorkflowHost.SaveAndRun("shiptheory-export-shipments", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var shipments = Records(export.OutputFile);
            Assert.Equal(new[] { "SO-2", "SO-3" }, shipments.Select(s => (string)s.Element("Reference")));
            Assert.Equal(new[] { "GB", "IE" }, shipments.Select(s => (string)s.Element("Recipient").Element("Country")));
            Assert.Equal((string)account.Store["shipments"][2]["shipment_detail"]["tracking_number"], (string)shipments[1].Element("ShipmentDetail").Element("TrackingNumber"));
            Assert.Equal("Royal Mail", (string)shipments[0].Element("Courier").Element("CourierName"));
            // The next run takes what changed after the newest change exported.
            var newest = now.AddMinutes(-1);
            Assert.Equal(newest.AddTicks(-(newest.Ticks % TimeSpan.TicksPerSecond)), ((ExportShipments)run.Workflow.Tasks[0]).ExportSettings.DateTimeModified.ToUniversalTime());

            export.ExportSettings.ExportType = ExportTypeEnum.All;
            export.Channel = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Shop");
            export.PageSize = 2;
            run = WorkflowHost.SaveAndRun("shiptheory-export-shipments-all", null, export);
            Assert.Equal(new[] { "SO-1", "SO-2", "SO-4" }, Records(export.OutputFile).Select(s => (string)s.Element("Reference")));
            Assert.Contains(account.Requests, r => r.Path == "/v1/shipments/list" && r.Query["page"] == "2" && r.Query["channel_name"] == "Shop" && r.Query["modified"] == null);

            export.ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("shiptheory-export-shipments-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The Shiptheory API did not return an authentication token"));
        }

        [Fact]
        public void ExportPackageSizesReadsEveryPageAndWithoutAConnectionFails()
        {
            var account = Start();
            account.AddPackageSize("Small Parcel", 30, 20, 10);
            account.AddPackageSize("Medium Parcel", 45, 35, 20);
            account.AddPackageSize("Pallet", 120, 100, 150);
            var export = new ExportPackageSizes { ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>(SignedIn), OutputFile = NewFile("ExportPackageSizes", "sizes.xml"), PageSize = 2 };

            var run = WorkflowHost.SaveAndRun("shiptheory-export-package-sizes", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var sizes = Records(export.OutputFile);
            Assert.Equal(account.Store["package_sizes"].Select(p => (string)p["id"]), sizes.Select(s => (string)s.Element("Id")));
            Assert.Equal(new[] { "Small Parcel", "Medium Parcel", "Pallet" }, sizes.Select(s => (string)s.Element("Name")));
            Assert.Equal("150", (string)sizes[2].Element("Height"));
            Assert.Equal(3, run.Workflow.Tasks[0].InCount);
            Assert.Contains(account.Requests, r => r.Path == "/v1/packages/sizes" && r.Query["page"] == "2" && r.Query["limit"] == "2");

            export.ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>();
            run = WorkflowHost.SaveAndRun("shiptheory-export-package-sizes-no-connection", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("No connection to Shiptheory has been selected in the task settings.", run.Log.Errors);
        }

        [Fact]
        public void ExportDeliveryServicesListsCarriersWithTheirServicesAndEnhancementsAndAnExpiredTokenIsAConnectionFailure()
        {
            var account = Start();
            var tracked = account.AddService("Royal Mail", "Tracked 24", "Signature", "Saturday");
            account.AddService("Royal Mail", "1st Class");
            var nextDay = account.AddService("DPD", "Next Day");
            var export = new ExportDeliveryServices { ConnectionPointer = new ConnectionPointer<ShiptheoryConnection>(SignedIn), OutputFile = NewFile("ExportDeliveryServices", "services.xml") };

            var run = WorkflowHost.SaveAndRun("shiptheory-export-delivery-services", null, export);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var carriers = Records(export.OutputFile);
            Assert.Equal(new[] { "Royal Mail", "DPD" }, carriers.Select(c => (string)c.Element("CarrierName")));
            var services = carriers[0].Element("Services").Elements("Service").ToArray();
            Assert.Equal(new[] { "Tracked 24", "1st Class" }, services.Select(s => (string)s.Element("Name")));
            Assert.Equal((string)tracked["id"], (string)services[0].Element("Id"));
            Assert.Equal(new[] { "Signature", "Saturday" }, services[0].Element("Enhancements").Elements("Enhancement").Select(e => (string)e.Element("Name")));
            Assert.Equal((string)nextDay["id"], (string)carriers[1].Element("Services").Element("Service").Element("Id"));

            account.TokenLifetime = TimeSpan.Zero;
            run = WorkflowHost.SaveAndRun("shiptheory-export-delivery-services-expired", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("The Shiptheory API refused the authentication token") && e.Contains("Authentication token has expired"));
        }
    }
}
