using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class RunLogTests
    {
        private class Clock : ITimeProvider
        {
            public DateTime Time;
            public DateTime Now() => Time;
        }

        /// <summary>The log database of the working directory, created and upgraded as the program's startup does.</summary>
        private static LogDatabase OpenLogDatabase()
        {
            WorkflowHost.InitDatabases();
            return new LogDatabase();
        }

        [Fact]
        public void EachRunWritesItsJobTasksAndLogAndHouseKeepingRemovesOldRuns()
        {
            using (var database = OpenLogDatabase())
            {
                var log = new LogService(new DatabaseLogRepository(database), new DefaultTimeProvider());
                var reporting = new ReportingService(new DatabaseReportingRepository(database));
                var path = WorkflowHost.Save("history",
                    new AppendTask { Name = "One", Suffix = "b", DebugLoggingEnabled = true },
                    new AppendTask { Name = "Two", FailUnless = Path.Combine(WorkflowHost.NewFolder("history"), "missing"), BreakOnFailure = true });

                RunTime.RunWorkflow(path, new NullProgress(), log, reporting, new QuaberiaObject("a"));
                RunTime.RunWorkflow(path, new NullProgress(), log, reporting, new QuaberiaObject("a"));
                var workflow = RunTime.ActiveWorkflow;

                var jobs = reporting.GetJobPageForWorkflow(workflow.Id, 1, -1);
                Assert.Equal(2, jobs.Count);
                Assert.All(jobs, j => Assert.Equal("Fail", j.Result));
                var last = jobs[0].Id;
                Assert.Equal(last, reporting.GetLastFailedJobForWorkflow(workflow.Id).Id);
                Assert.Equal(new[] { "One:Success", "Two:Fail" }, reporting.GetJobItemsForJob(last).Select(i => i.TaskName + ":" + i.Result));
                var messages = log.ListLogsForJob(last).Rows.Cast<DataRow>().Select(r => (string)r[LogService.MessageColumnName]).ToList();
                Assert.Equal(new[] { "Running: One", "One appended" }, messages.Skip(1).Take(2));
                Assert.DoesNotContain("Two appended", messages);
                Assert.Contains("Task break on failure was triggered at task Two", messages);

                workflow.LogHouseKeeping = new LogHouseKeepingSettings { Type = LogHouseKeepingSettingsTypeEnum.NumberOfDays, Number = 10 };
                var clock = new Clock { Time = DateTime.Now.AddDays(9) };
                var houseKeeping = new HouseKeepingService(new DatabaseLogRepository(database), new DatabaseReportingRepository(database), clock);
                houseKeeping.PerformHouseKeeping(workflow, true);
                Assert.Equal(2, reporting.GetJobCountForWorkflow(workflow.Id));

                clock.Time = DateTime.Now.AddDays(11);
                houseKeeping.PerformHouseKeeping(workflow, true);
                Assert.Equal(0, reporting.GetJobCountForWorkflow(workflow.Id));
                Assert.Empty(database.JobItemTable.Where(i => i.JobNumber == last).ToList());
                Assert.Equal(0, log.ListLogsForJob(last).Rows.Count);
            }
        }

        [Fact]
        public void ALogDatabaseClosesItsConnectionWhenDisposed()
        {
            DbConnection connection;
            using (var database = OpenLogDatabase())
            {
                connection = database.Database.Connection;
                database.JobTable.Count();
            }
            Assert.Equal(ConnectionState.Closed, connection.State);
        }

        [Fact]
        public void JobsCopiedWithIdentityInsertKeepTheirIds()
        {
            var workflowId = Guid.NewGuid().ToString();
            using (var database = OpenLogDatabase())
            {
                var id = (database.JobTable.Max(j => (int?)j.Id) ?? 0) + 1000;
                using (var copy = new LogDatabase(DatabaseConnectionHelper.GetLogDatabaseConnection(), true))
                {
                    copy.JobTable.Add(new Job { Id = id, WorkflowId = workflowId, StartDate = DateTime.Now, EndDate = DateTime.Now, Result = "Success", Trigger = JobTriggerEnum.Manual });
                    copy.SaveChanges();
                }
                Assert.Equal(id, database.JobTable.Single(j => j.WorkflowId == workflowId).Id);
            }
        }
    }
}
