using System;
using System.IO;
using System.Linq;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class StartupTests
    {
        [Fact]
        public void FirstHeadlessStartCreatesTheWorkingDirectoryAndDatabasesThenStopsAtTheLicenceCheck()
        {
            var root = WorkflowHost.Init();
            AppendTask.Outputs.Clear();
            var workflow = WorkflowHost.Save("startup", new AppendTask { Name = "One" });
            var firstStart = Path.Combine(root, "first-start-" + Guid.NewGuid().ToString("N"));
            Settings.Instance.DataPath = firstStart;
            RunTime.UIMode = false;
            try
            {
                StartupHelper.Load(new[] { "/r", workflow });

                Assert.Empty(AppendTask.Outputs);
                Assert.True(Directory.Exists(RunTime.WorkflowDirectory) && Directory.Exists(RunTime.LogDirectory));
                Assert.True(File.Exists(Path.Combine(RunTime.DataDirectory, Consts.Filename.Variables)));
                Assert.Equal(DatabaseTypeEnum.SQLite, Settings.Instance.LogDatabaseType);
                using (var quaberiaDatabase = new QuaberiaDatabase())
                using (var logDatabase = new LogDatabase())
                {
                    Assert.Equal("9", quaberiaDatabase.Setting.Single(s => s.Key == "Version").Value);
                    Assert.Equal("9", logDatabase.Setting.Single(s => s.Key == "Version").Value);
                    var log = logDatabase.LogTable.ToList();
                    Assert.Contains(log, l => l.LogType == "Debug" && l.Message == "Running in 'NonUI' mode");
                    Assert.Contains(log, l => l.LogType == "Error" && l.Message.StartsWith("Application not licensed"));
                    Assert.Empty(logDatabase.JobTable.ToList());
                }
            }
            finally
            {
                RunTime.UIMode = true;
                Settings.Instance.DataPath = root;
                RunTime.SetWorkingDirectory();
            }
        }
    }
}
