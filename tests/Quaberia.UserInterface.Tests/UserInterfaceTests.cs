using System;
using System.IO;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.UserInterface.Tests
{
    public class UserInterfaceTests
    {
        private static InputBox QuantityBox() => new InputBox
        {
            InputType = InputTaskType.Integer,
            InputConditions = new QuaberiaObject(QuaberiaObjectType.StaticValue, "0 - 10"),
            WindowTitle = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Quantity to pick"),
            Variable = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Quantity")
        };

        /// <summary>Logs the output of the task before it.</summary>
        private static LogInfoMessage LogPreviousOutput() => new LogInfoMessage { Input = new QuaberiaObject(QuaberiaObjectType.PreviousValue) };

        [Fact]
        public void InputBoxStoresTheAcceptedValueInTheWorkflowVariable()
        {
            using (var dialogs = new Dialogs(Dialogs.Enter("7")))
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("input-box", "order 1", QuantityBox());

                var task = (InputBox)workflow.Tasks[0];
                Assert.Equal(ResultCode.Success, task.LastResult);
                Assert.StartsWith("Quantity to pick", dialogs.Seen.Single());
                Assert.Equal("7", (string)workflow.Variables.Single(v => v.Key == "Quantity").Value);
                Assert.Contains("The input '7' was accepted.", log.Infos);
            }
        }

        [Fact]
        public void InputBoxOutOfRangeShowsTheErrorAndCancelEndsCancelledWhileNonUiModeFails()
        {
            using (var dialogs = new Dialogs(Dialogs.Enter("42"), Dialogs.Click("Cancel")))
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("input-box-range", null, QuantityBox());

                Assert.Equal(ResultCode.Cancelled, workflow.Tasks[0].LastResult);
                Assert.Equal(2, dialogs.Seen.Count);
                Assert.Contains(log.Errors, e => e.Contains("The input '42' is not valid according to the range"));
                Assert.DoesNotContain(workflow.Variables, v => v.Key == "Quantity");
            }

            RunTime.UIMode = false;
            try
            {
                var (workflow, log) = WorkflowHost.SaveAndRun("input-box-scheduled", null, QuantityBox());
                Assert.Equal(ResultCode.Fail, workflow.Tasks[0].LastResult);
                Assert.Contains(log.Errors, e => e.Contains("can only be used when Quaberia is running in UI mode"));
            }
            finally
            {
                RunTime.UIMode = true;
            }
        }

        [Fact]
        public void MessageBoxAnswerDecidesWhetherTheSubTasksRun()
        {
            MessageBox Question(bool defaultAnswer) => new MessageBox
            {
                Caption = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Stock"),
                Input = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Post the stock adjustments?"),
                Buttons = MessageBox.QuaberiaMessageBoxButtons.YesNo,
                DefaultReturnValue = defaultAnswer,
                Tasks = { new LogInfoMessage { Input = new QuaberiaObject(QuaberiaObjectType.StaticValue, "posted") } }
            };

            using (var dialogs = new Dialogs(Dialogs.Click("Yes"), Dialogs.Click("No")))
            {
                var yes = WorkflowHost.SaveAndRun("message-box-yes", null, Question(false));
                var no = WorkflowHost.SaveAndRun("message-box-no", null, Question(false));

                Assert.Equal(new[] { "Stock: ", "Stock: " }, dialogs.Seen);
                Assert.Contains("posted", yes.Log.Infos);
                Assert.DoesNotContain("posted", no.Log.Infos);
                Assert.True(no.Workflow.ElseFlag);
            }

            RunTime.UIMode = false;
            try
            {
                var scheduled = WorkflowHost.SaveAndRun("message-box-scheduled", null, Question(true));
                Assert.Contains("posted", scheduled.Log.Infos);
                Assert.Equal(ResultCode.Success, scheduled.Workflow.Tasks[0].LastResult);
            }
            finally
            {
                RunTime.UIMode = true;
            }
        }

        [Fact]
        public void LogInfoMessageLogsAndReturnsTheText()
        {
            var (workflow, log) = WorkflowHost.SaveAndRun("log-info", null,
                new LogInfoMessage { Input = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Orders 1001 and 1002 imported") },
                LogPreviousOutput());

            Assert.Equal(ResultCode.Success, workflow.Tasks[0].LastResult);
            Assert.Equal(2, log.Infos.Count(i => i == "Orders 1001 and 1002 imported"));
        }

        [Fact]
        public void DisplayLastOutputOpensTheFileAndPassesTheInputOnEvenWhenTheFileCannotOpen()
        {
            var folder = WorkflowHost.NewFolder("display");
            var opened = Path.Combine(folder, "opened.txt");
            var viewer = Path.Combine(folder, "report.sh");
            File.WriteAllText(viewer, "#!/bin/sh\necho shown > '" + opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + viewer + "'").WaitForExit();

            var (workflow, log) = WorkflowHost.SaveAndRun("display", "orders.csv",
                new DisplayLastOutput { Input = new QuaberiaObject(QuaberiaObjectType.StaticValue, viewer) }, LogPreviousOutput());
            for (var i = 0; i < 50 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(100);

            Assert.Equal(ResultCode.Success, workflow.Tasks[0].LastResult);
            Assert.True(File.Exists(opened));
            Assert.Contains("orders.csv", log.Infos);

            var missing = WorkflowHost.SaveAndRun("display-missing", "orders.csv",
                new DisplayLastOutput { Input = new QuaberiaObject(QuaberiaObjectType.StaticValue, Path.Combine(folder, "missing.pdf")) }, LogPreviousOutput());
            Assert.Equal(ResultCode.Fail, missing.Workflow.Tasks[0].LastResult);
            Assert.NotEmpty(missing.Log.Errors);
            Assert.Contains("orders.csv", missing.Log.Infos);
        }
    }
}
