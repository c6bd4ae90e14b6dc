using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.RoyalMail.Objects;
using Quaberia.SAAS.RoyalMail.Tasks;
using Quaberia.Tests.Shared;
using RoyalMailApi;
using Xunit;

namespace Quaberia.SAAS.RoyalMail.Tests
{
    public class RoyalMailTaskTests
    {
        static RoyalMailStandIn _client;
        static RoyalMailConnection SignedIn, WrongSecret;

        /// <summary>
        /// The stand-in as https://api.royalmail.net (an /etc/hosts name for 127.0.0.1), the working
        /// directory with its database, and the connections a user would have saved.
        /// </summary>
        static RoyalMailStandIn Start()
        {
            if (_client == null)
            {
                WorkflowHost.InitDatabases();
                _client = new RoyalMailStandIn("client-7", "secret-7");
                SignedIn = Save(new RoyalMailConnection { ClientId = "client-7", ClientSecret = "secret-7" });
                WrongSecret = Save(new RoyalMailConnection { ClientId = "client-7", ClientSecret = "guess" });
            }
            _client.Reset();
            return _client;
        }

        static RoyalMailConnection Save(RoyalMailConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Royal Mail " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string Error(XElement piece) => (string)piece.Element("Error").Element("ErrorDescription");

        [Fact]
        public void ExportTrackingSummariesAsksThirtyAtATimeAndWritesUnknownNumbersAndRefusedBatchesWithTheirErrors()
        {
            var client = Start();
            var numbers = Enumerable.Range(1, 31).Select(i => $"RM{i:000000000}GB").ToList();
            foreach (var number in numbers)
            {
                client.AddMailPiece(number, "Tracked 24");
            }
            client.AddMailPiece("RM000000032GB", "International Tracked", destination: "IE");
            var now = DateTime.UtcNow.AddHours(-2);
            client.AddEvent(numbers[0], "EVNMI", "Item received", "Edinburgh Mail Centre", now, "IN TRANSIT");
            client.AddEvent(numbers[0], "EVKSP", "Delivered", "Leith Delivery Office", now.AddHours(1), "DELIVERED");
            client.AddEvent("RM000000032GB", "EVOCO", "Left the UK", "Heathrow", now, "IN TRANSIT");
            var export = new ExportTrackingSummaries
            {
                ConnectionPointer = new ConnectionPointer<RoyalMailConnection>(SignedIn),
                TrackingNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Join(",", numbers) + ",RM000000032GB,XX999999999GB"),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("ExportTrackingSummaries"), "summaries.xml"))
            };

            var run = WorkflowHost.SaveAndRun("royal-mail-export-tracking-summaries", null, export);

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            var pieces = Records(export.OutputFile);
            Assert.Equal(numbers.Concat(new[] { "RM000000032GB", "XX999999999GB" }), pieces.Select(p => (string)p.Element("MailPieceId")));
            Assert.Equal("Delivered", (string)pieces[0].Element("Summary").Element("LastEventName"));
            Assert.Equal("DELIVERED", (string)pieces[0].Element("Summary").Element("StatusCategory"));
            Assert.Equal("Ireland", (string)pieces[31].Element("Summary").Element("DestinationCountryName"));
            Assert.Equal("The tracking number XX999999999GB was not found", Error(pieces[32]));
            Assert.Equal(new[] { 32, 1 }, new[] { task.OutCount, task.ErrorCount });
            Assert.Equal(new[] { 30, 3 }, client.Requests.Select(r => r.Query["mailPieceId"].Split(',').Length));

            // A batch the API refuses as a whole is written with the API's errors.
            export.TrackingNumbers = new QuaberiaObject(QuaberiaObjectType.StaticValue, "XX000000001GB,XX000000002GB");
            run = WorkflowHost.SaveAndRun("royal-mail-export-tracking-summaries-unknown", null, export);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            pieces = Records(export.OutputFile);
            Assert.Equal(new[] { "XX000000001GB", "XX000000002GB" }, pieces.Select(p => (string)p.Element("MailPieceId")));
            Assert.Contains("Barcode reference XX000000002GB isn't recognised. Please check the barcode reference and try again (Error Code: E1142)", Error(pieces[1]));
            Assert.Equal(2, run.Workflow.Tasks[0].ErrorCount);
            Assert.Contains(run.Log.Errors, e => e.StartsWith("Unable to exporting tracking summaries for the tracking numbers at positions 1 to 2"));

            export.ConnectionPointer = new ConnectionPointer<RoyalMailConnection>(WrongSecret);
            run = WorkflowHost.SaveAndRun("royal-mail-export-tracking-summaries-refused", null, export);
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("401 Unauthorized: Client id not registered or secret not valid."));
        }
    }
}
