using System;
using System.IO;
using Quaberia.Core.Helpers;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void ScheduledTasksAreNamedAfterTheFileBelowItsLibraryFolder()
        {
            WorkflowHost.Init();

            Assert.Equal(Path.Combine("Quaberia", "Sales", "Daily"), ScheduleHelper.GetSchedulePath(Path.Combine(RunTime.WorkflowDirectory, "Sales", "Daily.wkf")));
            Assert.Equal(Path.Combine("Quaberia", "Stock"), ScheduleHelper.GetSchedulePath(Path.Combine(RunTime.DashboardDirectory, "Stock.zdb")));
            Assert.Throws<Exception>(() => ScheduleHelper.GetSchedulePath(Path.Combine(RunTime.WorkflowDirectory, "Daily.wpk")));
        }
    }
}
