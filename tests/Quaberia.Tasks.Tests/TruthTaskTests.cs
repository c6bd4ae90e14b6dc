using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Tasks.Tests
{
    /// <summary>The tasks that insert, find, delete and export records of the Truth store.</summary>
    public class TruthTaskTests
    {
        /// <summary>A Truth store on the workflow database, as the program's startup makes it.</summary>
        private static void StartTruth()
        {
            WorkflowHost.InitDatabases(truth: true);
        }

        private static InsertTruthRecordTask Insert(string type, string internalId, string collection) => new InsertTruthRecordTask
        {
            Name = "Insert " + internalId,
            InsertFields = new List<TruthNameValue>
            {
                new TruthNameValue { Name = TruthFieldsEnum.Type, Value = type },
                new TruthNameValue { Name = TruthFieldsEnum.InternalId, Value = internalId },
                new TruthNameValue { Name = TruthFieldsEnum.ExternalId, Value = "ext-" + internalId },
                new TruthNameValue { Name = TruthFieldsEnum.Collection, Value = collection }
            }
        };

        private static TruthNameValueMatch Match(TruthFieldsEnum field, string value) => new TruthNameValueMatch { Name = field, Match = TruthValueMatchTypeEnum.Equals, Value = value };

        [Fact]
        public void InsertedRecordsAreFoundByIfTruthRecordExistsAndDeletedByDeleteTruthRecord()
        {
            StartTruth();
            var exists = new IfTruthRecordExistsTask { MatchFields = { Match(TruthFieldsEnum.InternalId, "C2") } };
            exists.Tasks.Add(FlowTaskTests.Set("found", "yes"));
            var delete = new DeleteTruthRecordTask { MatchFields = { Match(TruthFieldsEnum.Type, "DeleteCustomer"), Match(TruthFieldsEnum.Collection, "Shop") } };
            var existsAfter = new IfTruthRecordExistsTask { MatchFields = { Match(TruthFieldsEnum.InternalId, "C2") } };
            existsAfter.Tasks.Add(FlowTaskTests.Set("foundAfterDelete", "yes"));

            var run = WorkflowHost.SaveAndRun("truth-delete", null, Insert("DeleteCustomer", "C1", "Shop"), Insert("DeleteCustomer", "C2", "Shop"), Insert("DeleteCustomer", "C3", "Other"), exists, delete, existsAfter);

            Assert.Empty(run.Log.Errors);
            Assert.Equal("yes", FlowTaskTests.Var(run.Workflow, "found"));
            Assert.Null(FlowTaskTests.Var(run.Workflow, "foundAfterDelete"));
            var left = RunTime.Truth.GetTruthRecords(new List<TruthNameValueMatch> { Match(TruthFieldsEnum.Type, "DeleteCustomer") });
            Assert.Equal(new[] { "C3" }, left.Select(r => r.InternalId));
            Assert.Equal(run.Workflow.Id, left[0].Profile);
        }

        [Fact]
        public void InsertTruthRecordThatTheStoreRefusesFails()
        {
            StartTruth();
            var noType = new InsertTruthRecordTask { InsertFields = { new TruthNameValue { Name = TruthFieldsEnum.InternalId, Value = "N1" } } };

            var run = WorkflowHost.SaveAndRun("truth-insert-refused", null, noType);

            Assert.Contains(run.Log.Errors, e => e.Contains("must specify a Type"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
        }

        [Fact]
        public void DeleteTruthRecordWithoutMatchFieldsDeletesNothing()
        {
            StartTruth();

            var run = WorkflowHost.SaveAndRun("truth-delete-all", null, Insert("KeptCustomer", "K1", "Shop"), Insert("KeptCustomer", "K2", "Shop"), new DeleteTruthRecordTask());

            Assert.Contains(run.Log.Errors, e => e.Contains("at least one Match Field"));
            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[2].LastResult);
            Assert.Equal(2, RunTime.Truth.GetTruthRecords(new List<TruthNameValueMatch> { Match(TruthFieldsEnum.Type, "KeptCustomer") }).Count);
        }

        [Fact]
        public void ExportTruthWritesTheWorkflowsRecordsOfTheTypeAndCollection()
        {
            StartTruth();
            var output = Path.Combine(WorkflowHost.NewFolder("export-truth"), "truth.xml");
            var export = new ExportTruth { OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, output), Export = ExportTruth.ExportSetting.All, RecordType = "ExportOrder", Collection = "Shop" };

            var run = WorkflowHost.SaveAndRun("truth-export", null, Insert("ExportOrder", "O1", "Shop"), Insert("ExportOrder", "O2", "Shop"), Insert("ExportOrder", "O3", "Other"), Insert("ExportInvoice", "I1", "Shop"), export);

            Assert.Empty(run.Log.Errors);
            var records = XDocument.Load(output).Root.Elements("TruthRecord").ToList();
            Assert.Equal(new[] { "O1", "O2" }, records.Select(r => (string)r.Attribute("InternalId")).OrderBy(v => v));
            Assert.Equal("ext-O1", records.Single(r => (string)r.Attribute("InternalId") == "O1").Attribute("ExternalId").Value);
            Assert.Equal(2, run.Workflow.Tasks[4].OutCount);
        }
    }
}
