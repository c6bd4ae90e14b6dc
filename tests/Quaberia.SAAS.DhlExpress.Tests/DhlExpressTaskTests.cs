using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DhlExpressApi;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DhlExpress.Objects;
using Quaberia.SAAS.DhlExpress.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.DhlExpress.Tests
{
    public class DhlExpressTaskTests
    {
        const string Account = "951234567";

        static DhlExpressStandIn _dhl;
        static DhlExpressConnection SignedIn, WrongPassword;

        /// <summary>
        /// The stand-in as https://express.api.dhl.com (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database and truth store, and the connections a user would have saved.
        /// </summary>
        static DhlExpressStandIn Start()
        {
            if (_dhl == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _dhl = new DhlExpressStandIn("shopuser", "parcel-key", Account);
                SignedIn = Save(new DhlExpressConnection { Username = "shopuser", Password = "parcel-key", Environment = EnvironmentEnum.Production });
                WrongPassword = Save(new DhlExpressConnection { Username = "shopuser", Password = "guess", Environment = EnvironmentEnum.Production });
            }
            _dhl.Reset();
            return _dhl;
        }

        static DhlExpressConnection Save(DhlExpressConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "DHL Express " + Guid.NewGuid().ToString("N").Substring(0, 6);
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

        /// <summary>The text drawn on each page of a PDF, a line for each string shown.</summary>
        static string[] PdfPages(byte[] pdf)
        {
            IEnumerable<string> Strings(CObject item) =>
                item is CString text ? new[] { text.Value } :
                item is COperator op ? op.Operands.SelectMany(Strings) :
                item is CSequence sequence ? sequence.SelectMany(Strings) : Enumerable.Empty<string>();

            using (var document = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.ReadOnly))
            {
                return document.Pages.Cast<PdfPage>().Select(p => string.Join("\n", Strings(ContentReader.ReadContent(p)))).ToArray();
            }
        }

        static string Party(string company, string name, string line1, string postcode, string city, string country) =>
            $"<PostalAddress><AddressLine1>{line1}</AddressLine1>{(postcode == null ? "" : $"<PostalCode>{postcode}</PostalCode>")}<CityName>{city}</CityName><CountryCode>{country}</CountryCode></PostalAddress>" +
            $"<ContactInformation><CompanyName>{company}</CompanyName><FullName>{name}</FullName><Phone>0131 496 0000</Phone></ContactInformation>";

        static string ShipmentXml(string externalId, string reference, string account, string receiver, params decimal[] weights) =>
            $"<Shipment><ExternalId>{externalId}</ExternalId><PlannedShippingDateAndTime>2026-12-14T16:00:00 GMT+00:00</PlannedShippingDateAndTime><ProductCode>P</ProductCode>" +
            $"<Accounts><Account><TypeCode>shipper</TypeCode><Number>{account}</Number></Account></Accounts>" +
            $"<CustomerReferences><CustomerReference><TypeCode>CU</TypeCode><Value>{reference}</Value></CustomerReference></CustomerReferences>" +
            "<CustomerDetails><ShipperDetails>" + Party("Quay Supplies", "Ann Reid", "1 Quay St", "EH6 6AA", "Leith", "GB") + "</ShipperDetails>" +
            $"<ReceiverDetails>{receiver}</ReceiverDetails></CustomerDetails>" +
            "<Content><Incoterm>DAP</Incoterm><UnitOfMeasurement>metric</UnitOfMeasurement><IsCustomsDeclarable>false</IsCustomsDeclarable><Description>Mugs</Description><Packages>" +
            string.Concat(weights.Select(w => $"<Package><Weight>{w}</Weight><Dimensions><Length>30</Length><Width>20</Width><Height>10</Height></Dimensions></Package>")) +
            "</Packages></Content></Shipment>";

        [Fact]
        public void ImportShipmentsBooksThemWithTheirLabelsAndFailsTheRefusedOnesWithTheProblemsFound()
        {
            var dhl = Start();
            var import = new ImportShipments
            {
                ConnectionPointer = new ConnectionPointer<DhlExpressConnection>(SignedIn),
                StrictValidation = true,
                InputFile = NewFile("ImportShipments", "shipments.xml", "<Shipments>" +
                    ShipmentXml("ORD-1", "SO-1", Account, Party("Haus Berg", "Jonas Berg", "Hauptstr. 5", "10115", "Berlin", "DE"), 1.5m) +
                    ShipmentXml("ORD-2", "SO-2", Account, Party("Casa Sol", "Lucia Sol", "Calle Mayor 3", "28013", "Madrid", "ES"), 2m, 0.75m) +
                    ShipmentXml("ORD-3", "SO-3", "111111111", Party("Rue Co", "Marc Rue", "2 Rue Haute", null, "Paris", "FR"), 1m) +
                    "</Shipments>"),
                SuccessFile = NewFile("ImportShipments", "success.xml"),
                FailFile = NewFile("ImportShipments", "fail.xml")
            };

            var workflow = WorkflowHost.Save("dhl-import-shipments", import);
            var run = WorkflowHost.Run(workflow);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var booked = dhl.Store["shipments"];
            Assert.Equal(new[] { "SO-1", "SO-2" }, booked.Select(s => (string)s["customerReferences"][0]["value"]));
            Assert.Equal(new[] { "Berlin", "Madrid" }, booked.Select(s => (string)s["customerDetails"]["receiverDetails"]["postalAddress"]["cityName"]));
            Assert.Equal(new[] { 2.0, 0.75 }, booked[1]["content"]["packages"].Select(p => (double)p["weight"]));
            Assert.Equal("DAP", (string)booked[0]["content"]["incoterm"]);
            Assert.All(dhl.Requests.Where(r => r.Method == "POST"), r => Assert.Equal("true", r.Query["strictValidation"]));

            var imported = Records(import.SuccessFile);
            Assert.Equal(booked.Select(s => (string)s["shipmentTrackingNumber"]), imported.Select(s => (string)s.Element("Response").Element("ShipmentTrackingNumber")));
            Assert.Equal(new[] { "ORD-1", "ORD-2" }, imported.Select(s => (string)s.Element("ExternalId")));
            Assert.Equal((string)booked[1]["pieces"][1]["trackingNumber"], (string)imported[1].Element("Response").Element("Packages").Elements("Package").ElementAt(1).Element("TrackingNumber"));
            // The labels come back as PDF, one page a piece, and are kept in the output as the service sent them.
            var label = imported[1].Element("Response").Element("Documents").Element("Document");
            Assert.Equal("PDF", (string)label.Element("ImageFormat"));
            Assert.Equal("label", (string)label.Element("TypeCode"));
            Assert.Equal((string)dhl.Store["labels"][1]["content"], (string)label.Element("Content"));
            var pages = PdfPages(Convert.FromBase64String((string)label.Element("Content")));
            Assert.Equal(2, pages.Length);
            Assert.Contains("Waybill " + booked[1]["shipmentTrackingNumber"], pages[1]);
            Assert.Contains($"Piece 2 of 2: {booked[1]["pieces"][1]["trackingNumber"]}", pages[1]);
            Assert.Contains("Casa Sol, Lucia Sol\nCalle Mayor 3\n28013 Madrid\nES", pages[0]);
            Assert.Contains("Weight 0.75 kg", pages[1]);
            Assert.Single(PdfPages(Convert.FromBase64String((string)imported[0].Element("Response").Element("Documents").Element("Document").Element("Content"))));

            var failed = Records(import.FailFile).Single();
            Assert.Equal("ORD-3", (string)failed.Element("ExternalId"));
            var error = (string)failed.Element("Errors").Element("Error").Element("Message");
            Assert.Contains("Bad Request: The shipment could not be created", error);
            Assert.Contains(" - The shipper account 111111111 is not valid for this customer", error);
            Assert.Contains(" - customerDetails.receiverDetails.postalAddress.postalCode is required", error);

            // Shipments the workflow already booked from the same source records are not booked again.
            run = WorkflowHost.Run(workflow);
            Assert.Equal(ResultCode.SuccessNoData, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "The record with ExternalId 'ORD-1' has already been processed.", "The record with ExternalId 'ORD-2' has already been processed." },
                Records(import.FailFile).Take(2).Select(r => (string)r.Element("Errors").Element("Error").Element("Message")));
            Assert.Equal(2, dhl.Store["shipments"].Count);
        }

        [Fact]
        public void ImportShipmentsSendsAPackageTypeCodeAsTheServiceWritesIt()
        {
            var dhl = Start();
            var import = new ImportShipments
            {
                ConnectionPointer = new ConnectionPointer<DhlExpressConnection>(SignedIn),
                InputFile = NewFile("ImportShipmentsBoxed", "shipments.xml", "<Shipments>" +
                    ShipmentXml("ORD-4", "SO-4", Account, Party("Haus Berg", "Jonas Berg", "Hauptstr. 5", "10115", "Berlin", "DE"), 1.5m).Replace("<Package>", "<Package><TypeCode>_3BX</TypeCode>") +
                    "</Shipments>"),
                SuccessFile = NewFile("ImportShipmentsBoxed", "success.xml"),
                FailFile = NewFile("ImportShipmentsBoxed", "fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("dhl-import-shipments-boxed", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("3BX", (string)dhl.Store["shipments"].Single()["content"]["packages"][0]["typeCode"]);
        }

        static JObject Shipment(string reference, string receiverCompany, string city, string country, params double[] weights) => new JObject
        {
            ["plannedShippingDateAndTime"] = "2026-12-14T16:00:00 GMT+00:00",
            ["productCode"] = "P",
            ["accounts"] = new JArray(new JObject { ["typeCode"] = "shipper", ["number"] = Account }),
            ["customerReferences"] = new JArray(new JObject { ["typeCode"] = "CU", ["value"] = reference }),
            ["customerDetails"] = new JObject
            {
                ["shipperDetails"] = new JObject
                {
                    ["postalAddress"] = new JObject { ["addressLine1"] = "1 Quay St", ["postalCode"] = "EH6 6AA", ["cityName"] = "Leith", ["countryCode"] = "GB" },
                    ["contactInformation"] = new JObject { ["companyName"] = "Quay Supplies", ["fullName"] = "Ann Reid", ["phone"] = "0131 496 0000" }
                },
                ["receiverDetails"] = new JObject
                {
                    ["postalAddress"] = new JObject { ["addressLine1"] = "Main St 1", ["postalCode"] = "1000", ["cityName"] = city, ["countryCode"] = country },
                    ["contactInformation"] = new JObject { ["companyName"] = receiverCompany, ["fullName"] = "Sam Lee", ["phone"] = "555 0100" }
                }
            },
            ["content"] = new JObject { ["unitOfMeasurement"] = "metric", ["description"] = "Mugs", ["packages"] = new JArray(weights.Select(w => new JObject { ["weight"] = w })) }
        };

        [Fact]
        public void ExportTrackingInfoTracksTheShipmentsReportsTheNumbersNotFoundAndAWrongPasswordIsAConnectionFailure()
        {
            var dhl = Start();
            var first = (string)dhl.AddShipment(Shipment("SO-1", "Haus Berg", "Berlin", "DE", 1.5))["shipmentTrackingNumber"];
            var second = (string)dhl.AddShipment(Shipment("SO-2", "Casa Sol", "Madrid", "ES", 2, 0.5))["shipmentTrackingNumber"];
            dhl.AddEvent(first, "PU", "Shipment picked up", "EDI", new DateTime(2026, 12, 14, 17, 5, 0));
            dhl.AddEvent(first, "OK", "Delivered", "BER", new DateTime(2026, 12, 15, 11, 30, 0));
            var export = new ExportTrackingInfo
            {
                ConnectionPointer = new ConnectionPointer<DhlExpressConnection>(SignedIn),
                ShipmentTrackingNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, $"{first},4199999999,{second}"),
                OutputFile = NewFile("ExportTrackingInfo", "tracking.xml")
            };

            var run = WorkflowHost.SaveAndRun("dhl-export-tracking-info", null, export);

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal(3, task.InCount);
            Assert.Equal(2, task.OutCount);
            Assert.Equal(1, task.ErrorCount);
            var shipments = Records(export.OutputFile);
            // The number not found is reported first, then the others are asked for again.
            Assert.Equal(new[] { "4199999999", first, second }, shipments.Select(s => (string)s.Element("ShipmentTrackingNumber")));
            Assert.Equal("No Shipments Found for shipmentTrackingNumber 4199999999", (string)shipments[0].Element("Errors").Element("Error").Element("Message"));
            Assert.Equal("Not Found", (string)shipments[0].Element("Errors").Element("Error").Element("Code"));
            Assert.Equal(new[] { "PU", "OK" }, shipments[1].Element("Events").Elements("Event").Select(e => (string)e.Element("TypeCode")));
            Assert.Equal("BER", (string)shipments[1].Element("Events").Elements("Event").Last().Element("ServiceAreas").Element("ServiceArea").Element("Code"));
            Assert.Equal("OK", (string)shipments[1].Element("Status"));
            Assert.Equal("Haus Berg", (string)shipments[1].Element("ReceiverDetails").Element("Name"));
            Assert.Equal("SO-1", (string)shipments[1].Element("ShipperReferences").Element("ShipperReference").Element("Value"));
            Assert.Equal("2.5", (string)shipments[2].Element("TotalWeight"));
            Assert.Equal((string)dhl.Store["shipments"][1]["pieces"][1]["trackingNumber"], (string)shipments[2].Element("Pieces").Elements("Piece").Last().Element("TrackingNumber"));
            Assert.Null(shipments[2].Element("Errors"));
            var asked = dhl.Requests.Where(r => r.Path == "/mydhlapi/tracking").Select(r => r.Query.GetValues("shipmentTrackingNumber")).ToList();
            Assert.Equal(new[] { new[] { first, "4199999999", second }, new[] { first, second } }, asked);

            export.ConnectionPointer = new ConnectionPointer<DhlExpressConnection>(WrongPassword);
            run = WorkflowHost.SaveAndRun("dhl-export-tracking-info-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Unauthorized: Invalid Credentials"));
            Assert.Empty(Records(export.OutputFile));
        }
    }
}
