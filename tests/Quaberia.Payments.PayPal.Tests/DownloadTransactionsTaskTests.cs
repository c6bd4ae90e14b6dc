using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PayPalApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Payments.PayPal.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Payments.PayPal.Tests
{
    /// <summary>
    /// The PayPal stand-in as https://api-3t.paypal.com (an /etc/hosts name for 127.0.0.1), with the
    /// account the connections sign in as and two transactions to a page, so that a search of three
    /// is answered in pages.
    /// </summary>
    public class DownloadTransactionsTaskTests
    {
        static PayPalStandIn _paypal;

        static PayPalStandIn Start()
        {
            if (_paypal == null)
            {
                WorkflowHost.InitDatabases();
                _paypal = new PayPalStandIn("seller_api1.example.com", "api-pass", "api-signature");
            }
            _paypal.Reset();
            _paypal.PageSize = 2;
            _paypal.AddTransaction("TX-1", new DateTime(2024, 3, 1, 9, 0, 0, DateTimeKind.Utc), "Received", "ann@example.com", 20m, 0.88m);
            _paypal.AddTransaction("TX-2", new DateTime(2024, 3, 2, 9, 0, 0, DateTimeKind.Utc), "Received", "bob@example.com", 35.5m, 1.4m);
            _paypal.AddTransaction("TX-3", new DateTime(2024, 3, 3, 9, 0, 0, DateTimeKind.Utc), "Received", "cat@example.com", 12m, 0.61m);
            _paypal.AddTransaction("TX-OLD", new DateTime(2024, 2, 1, 9, 0, 0, DateTimeKind.Utc), "Received", "old@example.com", 5m, 0.3m);
            return _paypal;
        }

        static PayPalConnection Save(string signature)
        {
            var connection = new PayPalConnection
            {
                ApiUsername = new QuaberiaObject(QuaberiaObjectType.StaticValue, "seller_api1.example.com"),
                ApiPassword = new QuaberiaObject(QuaberiaObjectType.StaticValue, "api-pass"),
                ApiSignature = new QuaberiaObject(QuaberiaObjectType.StaticValue, signature),
                Title = "PayPal " + Guid.NewGuid().ToString("N").Substring(0, 6)
            };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return connection;
        }

        static XElement[] Elements(QuaberiaObject file, string name) => XDocument.Load((string)file.Value).Descendants().Where(e => e.Name.LocalName == name).ToArray();

        static string[] Ids(QuaberiaObject file, string parent) => Elements(file, parent).Select(p => (string)p.Elements().First(e => e.Name.LocalName == "TransactionID")).ToArray();

        [Fact]
        public void ExportPagesThroughTheSearchFetchesDetailsAndWritesTheRefusalOfWrongCredentials()
        {
            var paypal = Start();
            var task = new DownloadTransactionsTask
            {
                PayPalConnectionPointer = new ConnectionPointer<PayPalConnection>(Save("api-signature")),
                StartDate = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc),
                EndDate = new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("PayPal"), "search.xml"))
            };

            var run = WorkflowHost.SaveAndRun("paypal-export-transactions", null, task);

            var ran = (DownloadTransactionsTask)run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, ran.LastResult);
            Assert.Equal(new[] { "TX-3", "TX-2", "TX-1" }, Ids(task.OutputFile, "PaymentTransactions"));
            Assert.Equal(3, ran.OutCount);
            Assert.Equal(2, paypal.Requests.Count);
            Assert.Contains(run.Log.Warnings, w => w.Contains("The number of results were truncated"));

            task.OutputDetails = true;
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("PayPal"), "details.xml"));
            run = WorkflowHost.SaveAndRun("paypal-export-transaction-details", null, task);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "TX-3", "TX-2", "TX-1" }, Ids(task.OutputFile, "PaymentInfo"));
            Assert.Equal(new[] { "0.61", "1.40", "0.88" }, Elements(task.OutputFile, "FeeAmount").Select(f => f.Value));
            Assert.Equal(3, paypal.Requests.Count(r => r.Text.Contains("GetTransactionDetailsReq")));

            task.OutputDetails = false;
            task.PayPalConnectionPointer = new ConnectionPointer<PayPalConnection>(Save("wrong-signature"));
            task.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("PayPal"), "refused.xml"));
            run = WorkflowHost.SaveAndRun("paypal-export-transactions-refused", null, task);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(0, run.Workflow.Tasks[0].OutCount);
            Assert.Contains(run.Log.Warnings, w => w.Contains("Security header is not valid"));
            Assert.Empty(Elements(task.OutputFile, "PaymentTransactions"));
            Assert.Equal("10002", Elements(task.OutputFile, "ErrorCode").Single().Value);
        }
    }
}
