using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonVendorCentral.Objects;
using Quaberia.Internet.Sftp.Tests;
using Quaberia.Tests.Shared;
using static Quaberia.Tests.Shared.TestFiles;
using Xunit;

namespace Quaberia.Ecommerce.AmazonVendorCentral.Tests
{
    /// <summary>Keeps the output of the task before it.</summary>
    public class RecordOutput : Task
    {
        public static QuaberiaObject Last;

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Last = input;
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class AmazonVendorCentralTaskTests
    {
        static readonly XNamespace Ns = "www.edifabric.com/edifact";

        public AmazonVendorCentralTaskTests() => WorkflowHost.InitDatabases();

        /// <summary>A vendor-portal connection to the loopback SFTP server, logging in by key, saved as the connection manager does.</summary>
        static ConnectionPointer<T> Connection<T>(string directory) where T : BaseAmazonVendorCentralConnection, new()
        {
            var connection = new T { Server = "127.0.0.1", Port = 2222, Username = "sftpuser", PrivateKeyFile = FileValue("/tmp/quaberia-sftp/client_key"), Passphrase = "keypass", Directory = directory };
            using (var service = new ConnectionService())
            {
                connection.Title = "AVC " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<T>(connection);
        }

        /// <summary>An interchange of one D96A message of the type, with the document number; untCount breaks its trailer.</summary>
        static string[] Edi(string type, string number, int untCount = 6) => new[]
        {
            "UNA:+.? '", $"UNB+UNOA:2+5000000000002:14+5450534000000:14+240201:0900+{number}'", $"UNH+1+{type}:D:96A:UN'", $"BGM+351+{number}+9'",
            "DTM+137:20240201:102'", "LIN+1++5000000000101:EN'", "QTY+12:12'", $"UNT+{untCount}+1'", $"UNZ+1+{number}'"
        };

        static XElement Xml(string[] edi)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(string.Concat(edi)))) return INTERCHANGE.LoadFrom(stream).Serialize().Root;
        }

        [Fact]
        public void ExportPurchaseOrdersConvertsEachOrderFileToXmlAndCountsAnUnreadableOne()
        {
            var folder = SftpServer.NewFolder("avc-orders", "PO1_850.edi", string.Concat(Edi("ORDERS", "PO1")), "PO2_850.edi", string.Concat(Edi("ORDERS", "PO2")),
                "BAD_850.edi", "not an interchange", "notes.txt", "other");
            var local = WorkflowHost.NewFolder("avc-orders");
            var export = new ExportPurchaseOrders { ConnectionPointer = Connection<AmazonVendorCentralExportConnection>(folder), OutputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, local) };

            var run = WorkflowHost.SaveAndRun("avc-export", null, export, new RecordOutput());

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal((3, 2, 1), (task.InCount, task.OutCount, task.ErrorCount));
            Assert.Equal(local, (string)RecordOutput.Last);
            foreach (var number in new[] { "PO1", "PO2" })
            {
                var bgm = XDocument.Load(Path.Combine(local, number + "_850.edi.xml")).Descendants(Ns + "M_ORDERS").Single().Elements(Ns + "S").Single(s => (string)s.Attribute("Tag") == "BGM");
                Assert.Equal(number, bgm.Elements(Ns + "E").ElementAt(1).Value);
            }
            Assert.Equal(new[] { "BAD_850.edi" }, Directory.GetFiles(Path.Combine(local, "RawEdiFiles")).Select(Path.GetFileName));
            Assert.False(File.Exists(Path.Combine(local, "BAD_850.edi.xml")));
            Assert.Equal(new[] { "BAD_850.edi", "PO1_850.edi", "PO2_850.edi", "notes.txt" }, SftpServer.List(folder));
        }

        [Fact]
        public void NotifyPurchaseOrderRemovesEachOrderFileAndFailsForAMissingOne()
        {
            var folder = SftpServer.NewFolder("avc-notify", "PO1_850.edi", "1", "PO2_850.edi", "2", "PO3_850.edi", "3");
            var local = WorkflowHost.NewFolder("avc-notify");
            var connection = Connection<AmazonVendorCentralExportConnection>(folder);
            NotifyPurchaseOrder Notify(string file) => new NotifyPurchaseOrder { ConnectionPointer = connection, Filename = FileValue(Path.Combine(local, file)) };

            var run = WorkflowHost.SaveAndRun("avc-notify", null, Notify("PO1_850.edi.xml"), Notify("PO2_850.edi"), Notify("PO9_850.edi.xml"), new RecordOutput());

            Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Fail }, run.Workflow.Tasks.Take(3).Select(t => t.LastResult).ToArray());
            Assert.Equal(new[] { "PO3_850.edi" }, SftpServer.List(folder));
            Assert.Contains(run.Log.Warnings, w => w.Contains($"deleting file '{folder}/PO9_850.edi'"));
            Assert.Equal("", (string)RecordOutput.Last);
        }

        /// <summary>
        /// Runs the import task on two interchanges of its message type and a rejected one, and checks the EDI files
        /// uploaded to the server, the success and fail files and the task's output.
        /// </summary>
        static void ImportUploadsEachInterchangeAndRejects<T>(ImportBase<T> import, string type, string[] rejected, string error)
        {
            var folder = SftpServer.NewFolder("avc-" + type.ToLower());
            var local = WorkflowHost.NewFolder("avc-" + type.ToLower());
            var input = Path.Combine(local, "batch.xml");
            new XDocument(new XElement("ArrayOfInterchange", Xml(Edi(type, "D1")), Xml(rejected), Xml(Edi(type, "D2")))).Save(input);
            import.ConnectionPointer = Connection<AmazonVendorCentralUploadConnection>(folder);
            import.InputFile = FileValue(input);
            import.SuccessFile = FileValue(Path.Combine(local, "success.xml"));
            import.FailFile = FileValue(Path.Combine(local, "fail.xml"));

            var run = WorkflowHost.SaveAndRun("avc-import-" + type, null, import, new RecordOutput());

            var task = run.Workflow.Tasks[0];
            Assert.Equal(ResultCode.Success, task.LastResult);
            Assert.Equal((3, 2, 1), (task.InCount, task.OutCount, task.ErrorCount));
            Assert.Equal(input, (string)RecordOutput.Last);
            Assert.Equal(new[] { "batch.D1", "batch.D2" }, SftpServer.List(folder));
            Assert.Equal(Edi(type, "D2"), SftpServer.Read(folder + "/batch.D2").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(new[] { "D1", "D2" }, XDocument.Load(Path.Combine(local, "success.xml")).Root.Elements(Ns + "INTERCHANGE").Select(i => (string)i.Element(Ns + "UNZ").Elements(Ns + "E").ElementAt(1)));
            var failed = XDocument.Load(Path.Combine(local, "fail.xml")).Root.Elements(Ns + "INTERCHANGE").Single();
            Assert.Equal(error, (string)failed.Element("Error"));
        }

        [Fact]
        public void ImportDespatchAdviceUploadsEachDespatchAdviceAndRejectsAnInvoice()
        {
            ImportUploadsEachInterchangeAndRejects(new ImportDespatchAdvice(), "DESADV", Edi("INVOIC", "I1"),
                "Validation error: The message type 'M_INVOIC' is not valid for this task, expected 'M_DESADV'.");
        }

        [Fact]
        public void ImportInvoicesUploadsEachInvoiceAndRejectsOneWithAWrongSegmentCount()
        {
            ImportUploadsEachInterchangeAndRejects(new ImportInvoices(), "INVOIC", Edi("INVOIC", "I1", 5),
                "The message at 1 failed validation: UNT gives 5 segments but the message has 6.");
        }

        [Fact]
        public void ImportPurchaseOrderResponsesUploadsEachResponseAndRejectsAMismatchedEnvelope()
        {
            var rejected = Edi("ORDRSP", "R1");
            rejected[8] = "UNZ+1+R9'";
            ImportUploadsEachInterchangeAndRejects(new ImportPurchaseOrderResponses(), "ORDRSP", rejected,
                "Validation error: UNZ control reference 'R9' differs from UNB's 'R1'.");
        }
    }
}
