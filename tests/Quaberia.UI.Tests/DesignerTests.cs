using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Forms;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Filesystem;
using Quaberia.Internet.Email.Objects;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    public class DesignerTests
    {
        /// <summary>Types a value into the row of the property grid with the given label, as a user does.</summary>
        internal static void EditProperty(PropertyGrid grid, string label, string text)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            var item = Flatten(root).First(i => i.Label == label);
            item.GetType().GetMethod("SetValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(string).MakeByRefType() }, null).Invoke(item, new object[] { text, null });
        }

        private static System.Collections.Generic.IEnumerable<GridItem> Flatten(GridItem item)
        {
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (var inner in Flatten(child)) yield return inner;
        }

        [Fact]
        public void OpensAWorkflowRefusesATaskBeyondTheLicenceThenEditsSavesRunsAndShowsOutputAndLog()
        {
            var folder = WorkflowHost.NewFolder("designer");
            File.WriteAllText(Path.Combine(folder, "pets.txt"), "cat\nbig cat\n");
            var first = new FindAndReplaceText { Name = "Cats to dogs", OverwriteInputFile = false };
            first.InputFile.Value = Path.Combine(folder, "pets.txt");
            first.OutputFile.Value = Path.Combine(folder, "dogs.txt");
            first.Find.Value = "cat";
            first.Replace.Value = "dog";
            var second = new FindAndReplaceText { Name = "Dogs", OverwriteInputFile = false };
            second.InputFile.Value = Path.Combine(folder, "dogs.txt");
            second.OutputFile.Value = Path.Combine(folder, "wolves.txt");
            second.Find.Value = "dog";
            var path = WorkflowHost.Save("Pets " + Guid.NewGuid().ToString("N").Substring(0, 6), first, second);

            using (var host = new DesignerHost(path))
            {
                // Open: the editor lists the workflow's tasks.
                var editor = Assert.IsType<WorkflowEditor>(host.Designer.Editor);
                var list = DesignerHost.Find<ListView>((Control)editor).Single();
                Assert.Equal(new[] { "Cats to dogs", "Dogs" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Add: the task library lists the catalogue the initialiser wrote; without a licence that allows more tasks, Add Task is refused.
                var tree = DesignerHost.Find<TreeView>(host.Designer).First(t => t.Parent is TaskLibrary);
                var node = Nodes(tree.Nodes).First(n => n.Tag is TaskInfo info && info.TypeName == typeof(FindAndReplaceText).FullName);
                tree.SelectedNode = node;
                using (var answers = new DialogAnswerer())
                {
                    node.ContextMenuStrip.Items.Find("addTaskToolStripMenuItem", false).Single().PerformClick();
                    Assert.Contains(answers.Messages, m => m.StartsWith("You have reached the maximum number of Tasks that you can add to a Workflow with your current license."));
                }
                Assert.Equal(2, list.Items.Count);
                Assert.False(editor.IsModified);

                // Edit: the selected task is shown in the property grid; typed values go into it.
                list.Items[1].Selected = true;
                var grid = DesignerHost.Find<PropertyGrid>((Control)editor).Single();
                Assert.Same(editor.Workflow.Tasks[1], grid.SelectedObject);
                EditProperty(grid, "Replace", "wolf");
                EditProperty(grid, "Name", "Dogs to wolves");
                Assert.Equal("Dogs to wolves", list.Items[1].Text);
                Assert.True(editor.IsModified);

                // Save: the file holds the task as edited.
                host.Click("save");
                Assert.False(editor.IsModified);
                var saved = RunTime.LoadWorkflow(path, new MemoryLog()).Workflow;
                var savedTask = Assert.IsType<FindAndReplaceText>(saved.Tasks[1]);
                Assert.Equal(new object[] { "Dogs to wolves", "dog", "wolf" }, new object[] { savedTask.Name, savedTask.Find.Value, savedTask.Replace.Value });

                // Run: the file is changed by both tasks; the output and log views show the run.
                host.Click("run");
                Assert.Equal("wolf\nbig wolf\n", File.ReadAllText(Path.Combine(folder, "wolves.txt")));
                var output = DesignerHost.Find<TextBox>(host.Designer).First(t => t.Parent.Text == "Output").Text;
                Assert.Contains("Cats to dogs: Success (in 1, out 1, errors 0)", output);
                Assert.Contains("Dogs to wolves: Success (in 1, out 1, errors 0)", output);
                var log = DesignerHost.Find<TextBox>(host.Designer).First(t => t.Parent.Text == "Log").Text;
                Assert.Contains("Workflow finished: Success", log);
                Assert.Equal("Success", list.Items[1].SubItems[2].Text);
            }
        }

        /// <summary>Names the new connection in the connection wizard and finishes it; the failed connection test is answered Yes (keep it).</summary>
        internal static void FinishWizard(ConnectionWizardForm wizard, string name)
        {
            DesignerHost.Field<TextBox>(wizard, "txtName").Text = name;
            DesignerHost.Field<Button>(wizard, "btnNext").PerformClick();
            DesignerHost.Field<Button>(wizard, "btnNext").PerformClick();
        }

        [Fact]
        public void ConnectionPickerNewCreatesAConnectionInTheWizard()
        {
            var name = "Mail " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (new DesignerHost())
            using (var picker = new ConnectionPickerForm<SmtpConnection>(null, false))
            using (new DialogAnswerer().On<ConnectionWizardForm>(f => FinishWizard(f, name)))
            {
                DesignerHost.Field<ToolStripButton>(picker, "btnNew").PerformClick();
                Assert.Equal(name, (DesignerHost.Field<ListBox>(picker, "lbConnections").SelectedItem as SmtpConnection)?.Title);
            }
        }

        [Fact]
        public void ACopyFileChosenInTheTaskPickerGetsItsFilesThroughTheEditButtonsOfItsRows()
        {
            var folder = WorkflowHost.NewFolder("picker");
            var input = Path.Combine(folder, "in.txt");
            File.WriteAllText(input, "hello");
            File.WriteAllText(Path.Combine(folder, "kept.txt"), "old");
            // Fails: its output exists and must not be overwritten.
            var failing = new CopyFile { OverwriteFile = false };
            failing.InputFile.Value = input;
            failing.OutputFile.Value = Path.Combine(folder, "kept.txt");
            var files = new System.Collections.Generic.Queue<string>(new[] { input, Path.Combine(folder, "out.txt") });
            using (new DesignerHost())
            {
                GridEditor.Open(failing, window =>
                {
                    if (window is TaskPickerForm picker)
                    {
                        // Clicked as a user does: Copy File in the list, the "..." of Input File, the Output File row and its "...", then OK.
                        var list = picker.Controls.OfType<ListBox>().Single();
                        var grid = picker.Controls.OfType<PropertyGrid>().Single();
                        var view = DesignerHost.Field<Control>(grid, "property_grid_view");
                        var box = DesignerHost.Field<Control>(view, "grid_textbox");
                        var button = DesignerHost.Field<Control>(box, "dialog_button");
                        list.TopIndex = list.Items.Cast<TaskInfo>().ToList().FindIndex(i => i.TypeName == typeof(CopyFile).FullName);
                        GridEditor.Use(list, list.GetItemRectangle(list.TopIndex).Location + new System.Drawing.Size(5, 5), () => grid.SelectedObject is CopyFile, () =>
                            GridEditor.Use(button, new System.Drawing.Point(5, 5), () => files.Count == 1, () =>
                                GridEditor.Use(view, new System.Drawing.Point(5, box.Bottom + 5), () => grid.SelectedGridItem.Label == "Output File", () =>
                                    GridEditor.Use(button, new System.Drawing.Point(5, 5), () => files.Count == 0, () => ((Button)picker.AcceptButton).PerformClick()))));
                    }
                    else if (window is QuaberiaObjectForm<TextEditor>)
                    {
                        window.Controls.Find("txtValue", true).Single().Text = files.Dequeue();
                        ((Button)window.Controls.Find("btnOk", true).Single()).PerformClick();
                    }
                }, "OnFailure");
            }

            WorkflowHost.SaveAndRun("picker", null, failing);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "out.txt")));
        }

        [Fact]
        public void APropertyPickedForSettingFromAnotherTaskIsLinked()
        {
            TaskPropertyPointer linked = null;
            using (var host = new DesignerHost(WorkflowHost.Save("Link " + Guid.NewGuid().ToString("N").Substring(0, 6), new CopyFile { Name = "First" }, new CopyFile { Name = "Second" })))
            {
                var tasks = Assert.IsType<WorkflowEditor>(host.Designer.Editor).Workflow.Tasks;
                GridEditor.Open(tasks[1], window =>
                {
                    if (window is TaskPropertyPickerForm picker)
                    {
                        // Clicked as a user does: the first task's Output File, then OK.
                        var tree = picker.Controls.OfType<TreeView>().Single();
                        tree.ExpandAll();
                        var node = Nodes(tree.Nodes).First(n => n.Text == "Output File");
                        GridEditor.Use(tree, node.Bounds.Location + new System.Drawing.Size(5, 5), () => tree.SelectedNode == node, () => ((Button)picker.AcceptButton).PerformClick());
                    }
                    else if (window is QuaberiaObjectForm<TextEditor>)
                    {
                        // Data Type "Setting from another task", then Edit; the form holds the link once the picker has closed.
                        ((ComboBox)window.Controls.Find("cmbType", true).Single()).SelectedValue = (int)QuaberiaObjectType.TaskProperty;
                        ((Button)window.Controls.Find("btnEdit", true).Single()).PerformClick();
                        linked = ((QuaberiaObjectForm<TextEditor>)window).QuaberiaObject.Value as TaskPropertyPointer;
                        ((Button)window.Controls.Find("btnOk", true).Single()).PerformClick();
                    }
                }, "InputFile");
                Assert.Equal(new object[] { tasks[0].Id, "OutputFile" }, new object[] { linked?.TaskId, linked?.PropertyName });
            }
        }

        internal static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var inner in Nodes(node.Nodes)) yield return inner;
            }
        }
    }
}
