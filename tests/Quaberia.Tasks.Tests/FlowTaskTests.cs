using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Tasks.Tests
{
    /// <summary>The workflow tasks that branch, loop, stop and set workflow state.</summary>
    public class FlowTaskTests
    {
        internal static SetVariable Set(string key, string value) =>
            new SetVariable { Name = "Set " + key, VariableKey = key, VariableValue = new QuaberiaObject(QuaberiaObjectType.StaticValue, value) };

        internal static string Var(Workflow workflow, string key)
        {
            var variable = workflow.Variables.FirstOrDefault(v => v.Key == key);
            return variable == null ? null : (string)variable.Value;
        }

        [Fact]
        public void SetVariableStoresEachValueAndPassesItOn()
        {
            var fromPrevious = new SetVariable { VariableKey = "previous", VariableValue = new QuaberiaObject(QuaberiaObjectType.PreviousValue) };

            var run = WorkflowHost.SaveAndRun("set-variable", null, Set("a", "1"), Set("b", "2"), Set("a", "3"), fromPrevious);

            Assert.Empty(run.Log.Errors);
            Assert.Equal("3", Var(run.Workflow, "a"));
            Assert.Equal("2", Var(run.Workflow, "b"));
            Assert.Equal(1, run.Workflow.Variables.Count(v => v.Key == "a"));
            Assert.Equal("3", Var(run.Workflow, "previous"));
        }

        [Fact]
        public void SetVariableFromATaskSettingStoresThatSettingsValue()
        {
            var source = Set("a", "1");
            var fromSetting = new SetVariable { VariableKey = "setting", VariableValue = new QuaberiaObject(QuaberiaObjectType.TaskProperty, new TaskPropertyPointer { TaskId = source.Id, PropertyName = "VariableValue" }) };

            var run = WorkflowHost.SaveAndRun("set-variable-setting", null, source, fromSetting);

            Assert.Empty(run.Log.Errors);
            Assert.Equal("1", Var(run.Workflow, "setting"));
        }

        [Fact]
        public void IfInputEqualsRunsItsTasksOnlyOnAMatchAndElseRunsOtherwise()
        {
            var equal = new IfInputEqualsTask { Input = "abc", Match = "abc" };
            equal.Tasks.Add(Set("equal", "yes"));
            var notEqual = new IfInputEqualsTask { Input = "abc", Match = "ABC" };
            notEqual.Tasks.Add(Set("notEqual", "yes"));
            var otherwise = new ElseTask();
            otherwise.Tasks.Add(Set("else", "yes"));

            var run = WorkflowHost.SaveAndRun("if-equals", null, equal, notEqual, otherwise);

            Assert.Empty(run.Log.Errors);
            Assert.Equal("yes", Var(run.Workflow, "equal"));
            Assert.Null(Var(run.Workflow, "notEqual"));
            Assert.Equal("yes", Var(run.Workflow, "else"));
        }

        [Fact]
        public void IfInputContainsIsCaseSensitiveAndTheElseBranchRunsOnce()
        {
            var contains = new IfInputContainsTask { Input = "order 1001, order 1002", Match = "1002" };
            contains.Tasks.Add(Set("contains", "yes"));
            var wrongCase = new IfInputContainsTask { Input = "order 1001", Match = "ORDER" };
            wrongCase.Tasks.Add(Set("wrongCase", "yes"));
            var firstElse = new ElseTask();
            firstElse.Tasks.Add(Set("else1", "yes"));
            var secondElse = new ElseTask();
            secondElse.Tasks.Add(Set("else2", "yes"));

            var run = WorkflowHost.SaveAndRun("if-contains", null, contains, wrongCase, firstElse, secondElse);

            Assert.Equal("yes", Var(run.Workflow, "contains"));
            Assert.Null(Var(run.Workflow, "wrongCase"));
            Assert.Equal("yes", Var(run.Workflow, "else1"));
            Assert.Null(Var(run.Workflow, "else2"));
        }

        [Fact]
        public void IfInputContainsWithAnInputThatCannotBeReadFailsAndTakesTheElseBranch()
        {
            var contains = new IfInputContainsTask { Input = new QuaberiaObject(QuaberiaObjectType.VariableValue, "no-such-variable"), Match = "x" };
            contains.Tasks.Add(Set("contains", "yes"));
            var otherwise = new ElseTask();
            otherwise.Tasks.Add(Set("else", "yes"));

            var run = WorkflowHost.SaveAndRun("if-contains-bad", null, contains, otherwise);

            Assert.Null(Var(run.Workflow, "contains"));
            Assert.Equal("yes", Var(run.Workflow, "else"));
        }

        [Fact]
        public void ContainerRunsItsTasksInOrder()
        {
            var container = new ContainerTask();
            container.Tasks.Add(Set("x", "first"));
            container.Tasks.Add(Set("x", "second"));
            container.Tasks.Add(Set("y", "third"));

            var run = WorkflowHost.SaveAndRun("container", null, container, new SetVariable { VariableKey = "previous", VariableValue = new QuaberiaObject(QuaberiaObjectType.PreviousValue) });

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal("second", Var(run.Workflow, "x"));
            Assert.Equal("third", Var(run.Workflow, "y"));
            Assert.Equal("third", Var(run.Workflow, "previous"));
        }

        [Fact]
        public void SetErrorFlagFlagsTheWorkflow()
        {
            var run = WorkflowHost.SaveAndRun("error-flag", null, Set("a", "1"), new SetErrorFlag());

            Assert.True(run.Workflow.ErrorFlag);
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[1].LastResult);
        }

        [Fact]
        public void StopWorkflowCancelsTheRunBeforeTheTasksAfterIt()
        {
            var run = WorkflowHost.SaveAndRun("stop", null, Set("before", "1"), new StopWorkflow(), Set("after", "1"));

            Assert.Equal("1", Var(run.Workflow, "before"));
            Assert.Null(Var(run.Workflow, "after"));
            Assert.Equal(ResultCode.Cancelled, run.Workflow.Tasks[1].LastResult);
        }

        [Fact]
        public void SwitchRunsTheTaskForThePreviousTasksResult()
        {
            var fails = new StartProcessTask { Input = "no-such-program-here" };
            var afterSuccess = new SwitchTask { OnSuccess = Set("branch2", "success"), OnFail = Set("branch2", "fail") };

            var run = WorkflowHost.SaveAndRun("switch", null, Set("a", "1"), afterSuccess, fails, new SwitchTask { OnSuccess = Set("branch", "success"), OnFail = Set("branch", "fail") });

            Assert.Equal("success", Var(run.Workflow, "branch2"));
            Assert.Equal("fail", Var(run.Workflow, "branch"));
        }

        [Fact]
        public void StartWorkflowRunsTheOtherWorkflowAndTakesItsResult()
        {
            var child = WorkflowHost.Save("child", Set("child", "ran"), new SetErrorFlag(), Set("out", "child output"));
            var start = new StartWorkflow { WorkflowFile = new QuaberiaObject(QuaberiaObjectType.FileValue, child) };

            var run = WorkflowHost.SaveAndRun("parent", null, start, new SetVariable { VariableKey = "previous", VariableValue = new QuaberiaObject(QuaberiaObjectType.PreviousValue) }, Set("parent", "after"));

            Assert.Empty(run.Log.Errors);
            Assert.Equal("after", Var(run.Workflow, "parent"));
            Assert.Equal("child output", Var(run.Workflow, "previous"));
            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var saved = RunTime.LoadWorkflow(child, run.Log).Workflow;
            Assert.Equal(ResultCode.Success, saved.Tasks[1].LastResult);
        }

        [Fact]
        public void StartWorkflowWithAMissingFileFails()
        {
            var start = new StartWorkflow { WorkflowFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("none"), "missing.wkf")) };

            var run = WorkflowHost.SaveAndRun("parent-missing", null, start, Set("after", "1"));

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.NotEmpty(run.Log.Errors);
            Assert.Equal("1", Var(run.Workflow, "after"));
        }

        [Fact]
        public void StartProcessWritesTheProcessOutputToTheFile()
        {
            var output = Path.Combine(WorkflowHost.NewFolder("process"), "out.txt");
            var process = new StartProcessTask
            {
                Input = "sh",
                Arguments = "-c \"echo first; echo second\"",
                WaitForProcess = true,
                OutputType = StartProcessTask.OutputTypeEnum.File,
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, output)
            };

            var run = WorkflowHost.SaveAndRun("process", null, process);

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(output));
        }

        [Fact]
        public void StartProcessWaitingForAProgramWithALongOutputWritesAllOfIt()
        {
            var output = Path.Combine(WorkflowHost.NewFolder("process-long"), "out.txt");
            var process = new StartProcessTask { Input = "seq", Arguments = "100000", WaitForProcess = true, OutputType = StartProcessTask.OutputTypeEnum.File, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, output) };

            var run = System.Threading.Tasks.Task.Run(() => WorkflowHost.SaveAndRun("process-long", null, process));

            Assert.True(run.Wait(TimeSpan.FromMinutes(1)), "the task still waits for the process");
            Assert.Empty(run.Result.Log.Errors);
            Assert.Equal(100000, File.ReadAllLines(output).Length);
        }

        [Fact]
        public void StartProcessOfAProgramThatDoesNotExistFails()
        {
            var run = WorkflowHost.SaveAndRun("process-missing", null, new StartProcessTask { Input = "no-such-program-here" });

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.NotEmpty(run.Log.Errors);
        }

        [Fact]
        public void CreateScheduledTaskRepeatsOverAWindowThatEndsPastMidnight()
        {
            Environment.SetEnvironmentVariable("TASK_SCHEDULER_FOLDER", Path.Combine(WorkflowHost.Init(), "Task Scheduler"));
            var day = new DateTime(2030, 1, 1);
            var schedule = new Schedule { Name = "night", ApplicationName = "/bin/true", Occurence = ScheduleOccurence.Recurring, Minutes = 60, StartTime = day.AddHours(22), EndTime = day.AddHours(2), StartDate = day };

            var run = WorkflowHost.SaveAndRun("schedule-night", null, new CreateScheduledTask { Schedule = schedule });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(TimeSpan.FromHours(4), new Microsoft.Win32.TaskScheduler.TaskService().GetTask("night").Definition.Triggers[0].Repetition.Duration);
        }

        [Fact]
        public void RazorTemplateRendersTheTemplateWithItsVariablesToAFile()
        {
            var folder = WorkflowHost.NewFolder("razor");
            File.WriteAllText(Path.Combine(folder, "t.cshtml"), "@foreach (var n in new[] { 1, 2 }) {<p>@Context.Template[\"Name\"] @n</p>}");
            var razor = new RazorTemplateTask
            {
                TemplateFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "t.cshtml")),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "out.html")),
                Variables = new List<Variable> { new Variable("Name", (QuaberiaObject)"Row") }
            };

            var run = WorkflowHost.SaveAndRun("razor", null, razor);

            Assert.Empty(run.Log.Errors);
            Assert.Equal("<p>Row 1</p><p>Row 2</p>", File.ReadAllText(Path.Combine(folder, "out.html")));
        }

        [Fact]
        public void RazorTemplateThatDoesNotCompileFailsWithoutWritingTheFile()
        {
            var folder = WorkflowHost.NewFolder("razor-bad");
            File.WriteAllText(Path.Combine(folder, "t.cshtml"), "@{ var x = ; }");
            var razor = new RazorTemplateTask
            {
                TemplateFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "t.cshtml")),
                OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "out.html"))
            };

            var run = WorkflowHost.SaveAndRun("razor-bad", null, razor);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.False(File.Exists(Path.Combine(folder, "out.html")));
        }

        [Fact]
        public void SpeakTextSpeaksTheInputAtItsRate()
        {
            var folder = WorkflowHost.NewFolder("speech");
            try
            {
                Environment.SetEnvironmentVariable("SPEECH_DEFAULT_DEVICE", Path.Combine(folder, "normal.wav"));
                var normal = WorkflowHost.SaveAndRun("speak", null, new SpeakTextTask { Input = "Order one thousand and one. Order one thousand and two." });
                Environment.SetEnvironmentVariable("SPEECH_DEFAULT_DEVICE", Path.Combine(folder, "fast.wav"));
                WorkflowHost.SaveAndRun("speak-fast", null, new SpeakTextTask { Input = "Order one thousand and one. Order one thousand and two.", Rate = 10 });

                Assert.Equal(ResultCode.Success, normal.Workflow.Tasks[0].LastResult);
                var wave = File.ReadAllBytes(Path.Combine(folder, "normal.wav"));
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wave, 0, 4));
                Assert.True(new FileInfo(Path.Combine(folder, "fast.wav")).Length < wave.Length / 2);
            }
            finally
            {
                Environment.SetEnvironmentVariable("SPEECH_DEFAULT_DEVICE", null);
            }
        }

        [Fact]
        public void StopRepeaterStopsAFileRepeaterAfterItsCount()
        {
            var folder = WorkflowHost.NewFolder("stop-repeater");
            foreach (var name in new[] { "a.txt", "b.txt", "c.txt" })
            {
                File.WriteAllText(Path.Combine(folder, name), name);
            }
            var copy = new Filesystem.CopyFile { InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "@(Context.Current[\"FullName\"])") { UseRazorEngine = true }, OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "@(Context.Current[\"FullName\"]).copy") { UseRazorEngine = true } };
            var repeater = new Filesystem.FileRepeater { InputDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, folder), Search = "*.txt" };
            repeater.Tasks.Add(copy);
            repeater.Tasks.Add(new StopRepeaterTask { StopAfter = 2 });

            var path = WorkflowHost.Save("stop-repeater", repeater);
            var run = WorkflowHost.Run(path, null, Reporting());

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "a.txt.copy", "b.txt.copy" }, Directory.GetFiles(folder, "*.copy").Select(Path.GetFileName).OrderBy(n => n));

            // Start Workflow runs the workflow it starts without job reporting.
            foreach (var copied in Directory.GetFiles(folder, "*.copy")) File.Delete(copied);
            run = WorkflowHost.SaveAndRun("start-stop-repeater", null, new StartWorkflow { WorkflowFile = new QuaberiaObject(QuaberiaObjectType.FileValue, path) });

            Assert.Empty(run.Log.Errors);
            Assert.Equal(new[] { "a.txt.copy", "b.txt.copy" }, Directory.GetFiles(folder, "*.copy").Select(Path.GetFileName).OrderBy(n => n));
        }

        /// <summary>The job reporting of the workflow runs, on the log database, as the program's startup makes it.</summary>
        internal static ReportingService Reporting()
        {
            WorkflowHost.InitDatabases();
            var logDatabase = new LogDatabase(DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetLogDatabaseConnection()));
            return new ReportingService(new DatabaseReportingRepository(logDatabase));
        }
    }
}
