using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    /// <summary>A record as a connector reads it.</summary>
    public class Item
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Exports its input records ("id=value") as a connector does: only the records that changed since the
    /// last run, each under the external id the Truth store maps it to; reports the ids no longer in the input.
    /// </summary>
    public class TruthSyncTask : Task
    {
        public static readonly List<string> Exported = new List<string>();
        public static readonly List<string> Removed = new List<string>();

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var truth = RunTime.Truth;
            var type = typeof(Item).FullName;
            truth.MarkAsPurge(type, Parent.Id);
            foreach (string record in (List<string>)input)
            {
                var item = new Item { Id = record.Split('=')[0], Value = record.Split('=')[1] };
                truth.UpdatePurge(type, item.Id, Parent.Id);
                if (truth.HasChanged(item, item.Id, Parent.Id))
                {
                    var externalId = truth.GetExternalId(item, item.Id, Parent.Id);
                    if (externalId == string.Empty)
                    {
                        externalId = Guid.NewGuid().ToString("N");
                    }
                    truth.InsertRecord(item, item.Id, externalId, Parent.Id);
                    Exported.Add(item.Id + ">" + externalId);
                }
            }
            Removed.AddRange((truth.GetPurged(type, Parent.Id) ?? new List<TruthRecord>()).Select(r => r.InternalId));
            truth.DeletePurged(type, Parent.Id);
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class TruthTests
    {
        /// <summary>A Truth store on the workflow database, as the program's startup makes it.</summary>
        private static void StartTruth()
        {
            WorkflowHost.InitDatabases(truth: true);
        }

        [Fact]
        public void RecordsAreMatchedToTheirExternalIdsAndOnlyChangesAreExportedOnTheNextRun()
        {
            TruthSyncTask.Exported.Clear();
            TruthSyncTask.Removed.Clear();
            StartTruth();
            var path = WorkflowHost.Save("truth", new TruthSyncTask());

            WorkflowHost.Run(path, new List<string> { "1=a", "2=b", "3=c" });
            var first = TruthSyncTask.Exported.ToDictionary(e => e.Split('>')[0], e => e);
            Assert.Equal(3, first.Count);

            TruthSyncTask.Exported.Clear();
            StartTruth();
            var run = WorkflowHost.Run(path, new List<string> { "1=a", "2=changed" });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { first["2"] }, TruthSyncTask.Exported);
            Assert.Equal(new[] { "3" }, TruthSyncTask.Removed);
        }

        [Fact]
        public void RecordsWithOnlyAnExternalIdAreEachKept()
        {
            StartTruth();
            var truth = RunTime.Truth;
            var profile = Guid.NewGuid().ToString("N");

            truth.InsertRecord("Location", string.Empty, "North", profile);
            truth.InsertRecord("Location", string.Empty, "South", profile);

            Assert.NotNull(truth.GetTruthRecord(null, null, "North", "Location", string.Empty, null, profile));
            Assert.NotNull(truth.GetTruthRecord(null, null, "South", "Location", string.Empty, null, profile));
        }
    }
}
