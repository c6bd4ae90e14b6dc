using System.IO;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    /// <summary>A task that appends its suffix to the previous output.</summary>
    public class AppendTask : Task
    {
        public string Suffix { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = ResultCode.Success;
            return new QuaberiaObject((input?.Value ?? string.Empty) + Suffix);
        }
    }

    public class WorkflowRunTests
    {
        [Fact]
        public void TasksRunInOrderEachGettingThePreviousOutput()
        {
            var run = WorkflowHost.SaveAndRun("order", "a", new AppendTask { Name = "One", Suffix = "b" }, new AppendTask { Name = "Two", Suffix = "c" });

            Assert.Empty(run.Log.Errors);
            Assert.Equal("abc", run.Workflow.PreviousOutput?.Value ?? run.Workflow.Tasks[1].LastResult.ToString());
        }
    }
}
