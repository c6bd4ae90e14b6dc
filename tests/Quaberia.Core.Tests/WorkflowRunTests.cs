using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    /// <summary>A task that appends its suffix to the previous output and records what it output; it fails while the file FailUnless names is missing.</summary>
    public class AppendTask : Task
    {
        public static readonly List<string> Outputs = new List<string>();

        public QuaberiaObject Suffix { get; set; } = new QuaberiaObject();

        public string FailUnless { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var value = input.ToString() + (string)Suffix;
            Outputs.Add(Name + "=" + value);
            log.Debug(Name + " appended");
            LastResult = FailUnless == null || File.Exists(FailUnless) ? ResultCode.Success : ResultCode.Fail;
            return new QuaberiaObject(value);
        }
    }

    /// <summary>Runs its sub-tasks when the input equals Match, with the input as the context variable "Matched".</summary>
    public class IfInputTask : ConditionTask
    {
        public string Match { get; set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            ConditionMet = input.ToString() == Match;
            return base.RunInternal(progress, log, input);
        }

        protected override List<Variable> GetContextVariables(QuaberiaObject input)
        {
            return new List<Variable> { new Variable("Matched", input.ToString()) };
        }
    }

    /// <summary>Sets the workflow's error flag, as a task run on failure does.</summary>
    public class FlagTask : Task
    {
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Parent.ErrorFlag = true;
            LastResult = ResultCode.Success;
            return input;
        }
    }

    /// <summary>Outputs its input as a list of objects split at commas.</summary>
    public class SplitTask : Task
    {
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            LastResult = ResultCode.Success;
            return new List<QuaberiaObject>(input.ToString().Split(',').Select(s => (QuaberiaObject)s));
        }
    }

    /// <summary>Records the items of its list setting; the optional file list may stay empty.</summary>
    public class ListItemsTask : Task
    {
        public static readonly List<string> Items = new List<string>();

        public QuaberiaObject List { get; set; } = new QuaberiaObject(QuaberiaObjectType.PreviousValue);

        [FileListValidator(FileType.Input)]
        public QuaberiaObject Files { get; set; } = new QuaberiaObject(QuaberiaObjectType.FileValue);

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Items.AddRange(((List<QuaberiaObject>)List).Select(o => o.ToString()));
            LastResult = ResultCode.Success;
            return input;
        }
    }

    public class WorkflowRunTests
    {
        private static QuaberiaObject Var(string key) => new QuaberiaObject(QuaberiaObjectType.VariableValue, key);

        [Fact]
        public void TasksRunInOrderWithVariablesAndACondition()
        {
            AppendTask.Outputs.Clear();
            var path = WorkflowHost.Save("order",
                new AppendTask { Name = "One", Suffix = "b" },
                new AppendTask { Name = "Two", Suffix = Var("Colour") },
                new IfInputTask { Name = "If", Match = "abc", Tasks = { new AppendTask { Name = "Inner", Suffix = Var("Matched") } } },
                new IfInputTask { Name = "IfNot", Match = "zzz", Tasks = { new AppendTask { Name = "Skipped" } } },
                new AppendTask { Name = "Last", Suffix = "!" });
            var workflow = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;
            workflow.Variables.Add(new Variable("Colour", "c"));
            SerializeHelper.Serialize(path, workflow);

            var run = WorkflowHost.Run(path, "a");

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "One=ab", "Two=abc", "Inner=abc", "Last=!" }, AppendTask.Outputs);
            Assert.True(run.Workflow.ElseFlag);
            Assert.Empty(run.Workflow.ContextVariables);
            Assert.Equal(ResultCode.Success, run.Workflow.LastResult);
        }

        [Fact]
        public void AFailingTaskStopsTheRunSetsTheErrorFlagAndTheNextRunResumesFromIt()
        {
            AppendTask.Outputs.Clear();
            var ready = Path.Combine(WorkflowHost.NewFolder("resume"), "ready");
            var path = WorkflowHost.Save("resume",
                new AppendTask { Name = "One", Suffix = "b" },
                new AppendTask { Name = "Two", Suffix = "c", FailUnless = ready, BreakOnFailure = true, CanResume = true, OnFailure = new FlagTask() },
                new AppendTask { Name = "Three", Suffix = "d" });

            var first = WorkflowHost.Run(path, "a");
            Assert.Equal(new[] { "One=ab", "Two=abc" }, AppendTask.Outputs);
            Assert.True(first.Workflow.ErrorFlag);
            Assert.Equal(ResultCode.Resume, first.Workflow.LastResult);

            File.WriteAllText(ready, "");
            AppendTask.Outputs.Clear();
            var second = WorkflowHost.Run(path, "x");
            Assert.Equal(new[] { "Two=xc", "Three=xcd" }, AppendTask.Outputs);
            Assert.False(second.Workflow.ErrorFlag);
            Assert.Equal(ResultCode.Success, second.Workflow.LastResult);
        }

        [Fact]
        public void ATaskTakesThePreviousListOfObjectsItemByItemAndAnEmptyOptionalFileListPasses()
        {
            ListItemsTask.Items.Clear();
            var run = WorkflowHost.SaveAndRun("previous-list", "a,b,c", new SplitTask(), new ListItemsTask());

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "a", "b", "c" }, ListItemsTask.Items);
            Assert.Equal(ResultCode.Success, run.Workflow.LastResult);
        }

        [Fact]
        public void SavingAWorkflowIntoAMissingFolderFails()
        {
            var path = Path.Combine(WorkflowHost.NewFolder("save"), "missing", "unsaved.wkf");

            Assert.ThrowsAny<IOException>(() => SerializeHelper.Serialize(path, new Workflow { Name = "unsaved" }));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void InvalidCharactersAreRemovedFromAFileNameAndADirectoryKeepsItsSeparators()
        {
            Assert.Equal("orders.csv", "or/ders\0.csv".RemoveInvalidCharactersFromFilename());
            Assert.Equal("out/orders", "out/or\0ders".RemoveInvalidCharactersFromDirectory());
        }
    }
}
