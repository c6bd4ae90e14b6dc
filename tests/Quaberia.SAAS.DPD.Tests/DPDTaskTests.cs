using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DPDApi;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf.IO;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DPD.Enums;
using Quaberia.SAAS.DPD.Objects;
using Quaberia.SAAS.DPD.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.DPD.Tests
{
    public class DPDTaskTests
    {
        static DPDStandIn _account;
        static DPDConnection SignedIn, WrongPassword;

        /// <summary>
        /// The stand-in as https://api.dpd.co.uk (an /etc/hosts name for 127.0.0.1) with two networks, the
        /// working directory with its database and truth store, and the connections a user would have saved.
        /// </summary>
        static DPDStandIn Start()
        {
            if (_account == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _account = new DPDStandIn("2255667", "despatch", "label-pass");
                SignedIn = Save(new DPDConnection { AccountNumber = "2255667", Username = "despatch", Password = "label-pass" });
                WrongPassword = Save(new DPDConnection { AccountNumber = "2255667", Username = "despatch", Password = "guess" });
            }
            _account.Reset();
            _account.AddNetwork("1^12", "Next Day");
            _account.AddNetwork("1^13", "Saturday");
            return _account;
        }

        static DPDConnection Save(DPDConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "DPD " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static string Collection => "<Collection><Address><CountryCode>GB</CountryCode><Postcode>M1 1AA</Postcode><Street>2 Mill Lane</Street><Town>Manchester</Town></Address></Collection>";

        static string Consignment(string network, int parcels, string reference, string postcode) =>
            $"<Consignment><NetworkCode>{network}</NetworkCode><NumberOfParcels>{parcels}</NumberOfParcels><TotalWeight>{parcels * 2}</TotalWeight><Reference1>{reference}</Reference1>" + Collection +
            $"<Delivery><Address><CountryCode>GB</CountryCode>{postcode}<Street>1 Quay St</Street><Town>Leith</Town></Address><Contact><Name>Ann Reid</Name></Contact></Delivery></Consignment>";

        static string Shipment(string externalId, string consignment) =>
            $"<Shipment><ExternalID>{externalId}</ExternalID><CollectionDate>{DateTime.Today.AddDays(1):yyyy-MM-ddTHH:mm:ss}</CollectionDate><Consignments>{consignment}</Consignments></Shipment>";

        static QuaberiaObject NewFile(string folder, string name, string content = null)
        {
            var path = Path.Combine(folder, name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static JObject ShipmentJson(string network, int parcels) => new JObject
        {
            ["collectionDate"] = DateTime.Today.ToString("yyyy-MM-ddT10:00:00"),
            ["consignment"] = new JArray(new JObject
            {
                ["networkCode"] = network, ["numberOfParcels"] = parcels, ["totalWeight"] = 3, ["shippingRef1"] = "SO-" + parcels,
                ["collectionDetails"] = new JObject { ["address"] = new JObject { ["countryCode"] = "GB", ["postcode"] = "M1 1AA", ["street"] = "2 Mill Lane", ["town"] = "Manchester" } },
                ["deliveryDetails"] = new JObject
                {
                    ["address"] = new JObject { ["countryCode"] = "GB", ["postcode"] = "EH6 6AA", ["street"] = "1 Quay St", ["town"] = "Leith" },
                    ["contactDetails"] = new JObject { ["contactName"] = "Ann Reid" }
                }
            })
        };

        [Fact]
        public void ImportShipmentsChecksAndInsertsEachShipmentFailsTheRejectedWithDPDsReasonsAndDoesNotRepeatOne()
        {
            var account = Start();
            var folder = WorkflowHost.NewFolder("ImportShipments");
            var import = new ImportShipments
            {
                ConnectionPointer = new ConnectionPointer<DPDConnection>(SignedIn),
                InputFile = NewFile(folder, "shipments.xml", "<Shipments>" +
                    Shipment("ORD-1", Consignment("1^12", 2, "SO-1", "<Postcode>EH6 6AA</Postcode>")) +
                    Shipment("ORD-2", Consignment("1^13", 1, "SO-2", "<Postcode>EH6 6AB</Postcode>")) +
                    Shipment("ORD-3", Consignment("2^99", 1, "SO-3", "")) + "</Shipments>"),
                SuccessFile = NewFile(folder, "success.xml"),
                FailFile = NewFile(folder, "fail.xml")
            };

            var workflow = WorkflowHost.Save("dpd-import-shipments", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var kept = account.Store["shipments"];
            Assert.Equal(new[] { "SO-1", "SO-2" }, kept.Select(s => (string)s["consignment"][0]["shippingRef1"]));
            Assert.Equal(new[] { "EH6 6AA", "EH6 6AB" }, kept.Select(s => (string)s["consignment"][0]["deliveryDetails"]["address"]["postcode"]));
            Assert.Equal("1^13", (string)kept[1]["consignment"][0]["networkCode"]);
            var imported = Records(import.SuccessFile);
            Assert.Equal(kept.Select(s => (string)s["shipmentId"]), imported.Select(s => (string)s.Element("ID")));
            Assert.Equal(new[] { "ORD-1", "ORD-2" }, imported.Select(s => (string)s.Element("ExternalID")));
            var detail = imported[0].Element("ConsignmentDetail").Element("ConsignmentDetail");
            Assert.Equal((string)kept[0]["consignmentDetail"][0]["consignmentNumber"], (string)detail.Element("ConsignmentNumber"));
            Assert.Equal(2, detail.Element("ParcelNumber").Elements().Count());
            var failed = Records(import.FailFile).Single();
            Assert.Equal("ORD-3", (string)failed.Element("ExternalID"));
            Assert.Equal(new[] { "The network '2^99' is not available to this account", "The postcode of the deliveryDetails is required" },
                failed.Element("Errors").Elements("Error").Select(e => (string)e.Element("Message")));
            // Each shipment was checked with test=true first; only those that passed were inserted.
            Assert.Equal(3, account.Requests.Count(r => r.Path == "/shipping/shipment" && r.Query["test"] == "true"));
            Assert.Equal(2, account.Requests.Count(r => r.Path == "/shipping/shipment" && r.Query["test"] == null));

            // A record the workflow already inserted from the same source record is not inserted again.
            File.WriteAllText((string)import.InputFile.Value, "<Shipments>" + Shipment("ORD-1", Consignment("1^12", 1, "SO-1b", "<Postcode>EH6 6AA</Postcode>")) + "</Shipments>");
            run = WorkflowHost.Run(workflow);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("prevent reprocessing is enabled", (string)Records(import.FailFile).Single().Element("Errors").Element("Error").Element("Message"));
            Assert.Equal(2, account.Store["shipments"].Count);
        }

        [Fact]
        public void ExportLabelsWritesEachShipmentsLabelAsPdfOrInThePrinterFormatLogsAnUnknownShipmentAndAWrongPasswordIsRefused()
        {
            var account = Start();
            var first = account.AddShipment(ShipmentJson("1^12", 2));
            var second = account.AddShipment(ShipmentJson("1^13", 1));
            var folder = WorkflowHost.NewFolder("ExportLabels");
            var export = new ExportLabels
            {
                ConnectionPointer = new ConnectionPointer<DPDConnection>(SignedIn),
                OutputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, folder),
                LabelFormat = LabelFormatEnum.PDF,
                ShipmentID = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"{first["shipmentId"]},{second["shipmentId"]},999")
            };

            var run = WorkflowHost.SaveAndRun("dpd-export-labels", null, export);

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal(2, task.OutCount);
            Assert.Equal(1, task.ErrorCount);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("There was an error exporting the label for shipment ID '999'") && e.Contains("NotFound"));
            Assert.Equal(new[] { "text/html", "text/html" }, account.Store["labels"].Select(l => (string)l["contentType"]));
            foreach (var shipment in new[] { first, second })
            {
                using (var pdf = PdfReader.Open(Path.Combine(folder, $"dpd_export_{shipment["shipmentId"]}_label.pdf"), PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(1, pdf.PageCount);
                    Assert.True(pdf.Pages[0].Width.Point > pdf.Pages[0].Height.Point);
                }
            }

            export.LabelFormat = LabelFormatEnum.Eltron;
            export.ShipmentID = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)first["shipmentId"]);
            run = WorkflowHost.SaveAndRun("dpd-export-labels-epl", null, export);
            Assert.Equal(1, run.Workflow.Tasks[0].OutCount);
            var label = account.Store["labels"].Last();
            Assert.Equal("text/vnd.eltron-epl", (string)label["contentType"]);
            Assert.Equal((string)label["content"], File.ReadAllText(Path.Combine(folder, $"dpd_export_{first["shipmentId"]}_label.epl")));
            // One label a parcel, each with its barcode.
            Assert.All(first["consignmentDetail"][0]["parcelNumber"], p => Assert.Contains($"B40,490,0,1,3,7,140,B,\"{p}\"", (string)label["content"]));

            export.ConnectionPointer = new ConnectionPointer<DPDConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("dpd-export-labels-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("There was an error authenticating with DPD") && e.Contains("wrong username or password"));
            Assert.Equal(3, account.Store["labels"].Count);
        }
    }
}
