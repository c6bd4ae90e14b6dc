using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Filesystem;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    public class WorkflowEditorTests
    {
        /// <summary>Opens a new workflow in the designer, with a licence that allows ten tasks (as one sets it), and gives the editor, its list and the task library's tree.</summary>
        private static void Edit(string path, Action<DesignerHost, WorkflowEditor, ListView, TreeView> edit)
        {
            var maximum = typeof(RunTime).GetProperty("MaximumTasks");
            maximum.SetValue(null, 10);
            try
            {
                using (var host = new DesignerHost(path))
                {
                    var editor = Assert.IsType<WorkflowEditor>(host.Designer.Editor);
                    edit(host, editor, DesignerHost.Find<ListView>(editor).Single(), DesignerHost.Find<TreeView>(host.Designer).First(t => t.Parent is TaskLibrary));
                }
            }
            finally
            {
                maximum.SetValue(null, 0);
            }
        }

        private static TreeNode LibraryNode(TreeView tree, string typeName)
        {
            return DesignerTests.Nodes(tree.Nodes).First(n => n.Tag is TaskInfo info && info.TypeName == typeName);
        }

        private static string[] Names(ListView list) => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        [Fact]
        public void CsvRepeaterIsGivenChildTasksFromTheLibraryWhichAreMovedAndDeletedThenSavedAndRunPerRow()
        {
            var folder = WorkflowHost.NewFolder("repeater");
            File.WriteAllText(Path.Combine(folder, "note.txt"), "hello");
            File.WriteAllText(Path.Combine(folder, "rows.csv"), string.Join("\n", "Out", Path.Combine(folder, "a.txt"), Path.Combine(folder, "b.txt"), Path.Combine(folder, "c.txt")) + "\n");
            var path = WorkflowHost.Save("Rows " + Guid.NewGuid().ToString("N").Substring(0, 6));

            Edit(path, (host, editor, list, tree) =>
            {
                var grid = DesignerHost.Find<PropertyGrid>(editor).Single();
                void Add(string typeName)
                {
                    tree.SelectedNode = LibraryNode(tree, typeName);
                    tree.SelectedNode.ContextMenuStrip.Items.Find("addTaskToolStripMenuItem", false).Single().PerformClick();
                }
                void Menu(string text) => list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();

                // The repeater is added at the top; the next tasks go into it (selected), the last one beside the selected child.
                Add("Quaberia.Documents.Csv.CsvRepeaterTask");
                DesignerTests.EditProperty(grid, "Input", Path.Combine(folder, "rows.csv"));
                Add(typeof(FindAndReplaceText).FullName);
                Add(typeof(CopyFile).FullName);
                Assert.Equal(new[] { "CSV Repeater", "    Find And Replace Text", "    Copy File" }, Names(list));
                var copy = Assert.IsType<CopyFile>(grid.SelectedObject);
                copy.InputFile.Value = Path.Combine(folder, "note.txt");
                copy.OutputFile = new QuaberiaObject(QuaberiaObjectType.VariableValue, "Out");

                // Move Up in the list's menu: the copy runs first in the repeater.
                Menu("Move Up");
                Assert.Equal(new[] { "CSV Repeater", "    Copy File", "    Find And Replace Text" }, Names(list));

                // Delete (key or menu) asks first: No keeps the task, Yes removes it.
                list.Items[2].Selected = true;
                using (var answers = new DialogAnswerer { AnswerNo = true })
                {
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Delete) });
                    Assert.Equal("Are you sure you want to remove the selected task?", answers.Messages.Single());
                }
                Assert.Equal(3, list.Items.Count);
                using (new DialogAnswerer())
                {
                    Menu("Delete");
                }
                Assert.Equal(new[] { "CSV Repeater", "    Copy File" }, Names(list));
                host.Click("save");
            });

            // Reopened, the repeater holds its child task; run, the copy is made once per row.
            Edit(path, (host, editor, list, tree) =>
            {
                Assert.Equal(new[] { "CSV Repeater", "    Copy File" }, Names(list));
                host.Click("run");
                Assert.All(new[] { "a.txt", "b.txt", "c.txt" }, name => Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, name))));
            });
        }

        [Fact]
        public void AnInsertFieldAddedInTheCollectionDialogIsRunAndSavedByWorkflowRun()
        {
            var id = "field-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            TruthNameValue Field(TruthFieldsEnum name, string value) => new TruthNameValue { Name = name, Value = value };
            var path = WorkflowHost.Save("Fields " + id, new Quaberia.Tasks.InsertTruthRecordTask { InsertFields = { Field(TruthFieldsEnum.Type, "Customer"), Field(TruthFieldsEnum.InternalId, id), Field(TruthFieldsEnum.ExternalId, "ext-" + id) } });

            Edit(path, (host, editor, list, tree) =>
            {
                // The "..." of the task's Insert Fields; in the dialog Add is clicked, the new field's Name and Value typed, then OK; then Workflow > Run.
                list.Items[0].Selected = true;
                var grid = DesignerHost.Find<PropertyGrid>(editor).Single();
                grid.SelectedGridItem = grid.SelectedGridItem.Parent.Parent.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(i => i.Label == "Insert Fields");
                var view = DesignerHost.Field<Control>(grid, "property_grid_view");
                GridEditor.Answer(() => view.GetType().GetMethod("DialogButtonClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty }), dialog =>
                {
                    if (dialog == host.Designer) return;
                    var fields = DesignerHost.Find<PropertyGrid>(dialog).Single();
                    GridEditor.Use(DesignerHost.Find<Button>(dialog).Single(b => b.Text == "Add"), new System.Drawing.Point(5, 5), () => DesignerHost.Find<ListBox>(dialog).Single().Items.Count == 4, () =>
                    {
                        DesignerTests.EditProperty(fields, "Name", "Collection");
                        DesignerTests.EditProperty(fields, "Value", "Shop");
                        DesignerHost.Find<Button>(dialog).Single(b => b.Text == "OK").PerformClick();
                    });
                });
                host.Click("run");
            });

            var match = new TruthNameValueMatch { Name = TruthFieldsEnum.InternalId, Match = TruthValueMatchTypeEnum.Equals, Value = id };
            Assert.Equal("Shop", RunTime.Truth.GetTruthRecords(new List<TruthNameValueMatch> { match }).Single().Collection);
            Assert.Equal(4, ((Quaberia.Tasks.InsertTruthRecordTask)Quaberia.Core.Helpers.SerializeHelper.Deserialize<Workflow>(path).Tasks[0]).InsertFields.Count);
        }

        [Fact]
        public void AWorkflowSettingIsEditedInTheGridWhenNoTaskIsSelectedAndSaved()
        {
            var path = WorkflowHost.Save("Settings " + Guid.NewGuid().ToString("N").Substring(0, 6), new CopyFile());
            Edit(path, (host, editor, list, tree) =>
            {
                // A task selected, then none (as a click on an empty part of the list leaves it): the grid edits the workflow's own settings.
                var grid = DesignerHost.Find<PropertyGrid>(editor).Single();
                list.Items[0].Selected = true;
                Assert.IsType<CopyFile>(grid.SelectedObject);
                list.SelectedItems.Clear();
                DesignerTests.EditProperty(grid, "Email Reports To", "me@example.test");
                Assert.True(editor.IsModified);
                host.Click("save");
            });
            Assert.Equal("me@example.test", RunTime.LoadWorkflow(path, new MemoryLog()).Workflow.EmailReportAddresses);
        }

        [Fact]
        public void ATaskDraggedFromTheLibraryAndDroppedOnTheWorkflowIsAdded()
        {
            Edit(WorkflowHost.Save("Drop " + Guid.NewGuid().ToString("N").Substring(0, 6)), (host, editor, list, tree) =>
            {
                // The data that the library's drag carries (TaskLibrary.tvTaskLibrary_ItemDrag).
                var node = LibraryNode(tree, typeof(CopyFile).FullName);
                var data = new DataObject(new DragTreeTransport { ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id, DraggedTreeNode = node, Task = node.Tag });
                var drag = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
                typeof(Control).GetMethod("OnDragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { drag });
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { drag });
                Assert.IsType<CopyFile>(editor.Workflow.Tasks.Single());
                Assert.Equal(new[] { "Copy File" }, Names(list));
                Assert.True(editor.IsModified);
            });
        }

        [Fact]
        public void AWorkflowTemplateInTheTemplatesFolderIsListedInTheIntegrationLibraryAndDoubleClickedIsInserted()
        {
            var path = WorkflowHost.Save("Templated " + Guid.NewGuid().ToString("N").Substring(0, 6));
            var name = "Copy note " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var template = new Workflow { Name = name, UseMutex = false };
            template.Tasks.Add(new CopyFile { Name = "Copy the note" });
            SerializeHelper.Serialize(Path.Combine(RunTime.TemplateDirectory, name + ".wkf"), template);

            Edit(path, (host, editor, list, tree) =>
            {
                var node = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == name && n.Parent.Text == "Integration Library");
                var tab = (TabPage)tree.Parent.Parent;
                ((TabControl)tab.Parent).SelectedTab = tab;
                node.EnsureVisible();
                var point = tree.PointToScreen(new System.Drawing.Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
                DesignerHost.Xdotool($"mousemove --sync {point.X} {point.Y} click --repeat 2 --delay 80 1");
                Assert.Equal(new[] { "Copy the note" }, Names(list));
                Assert.IsType<CopyFile>(editor.Workflow.Tasks.Single());
                Assert.True(editor.IsModified);
            });
        }

        [Fact]
        public void EveryTaskThatAWorkflowCanLoadShowsEveryBrowsablePropertyInTheTaskGrid()
        {
            Edit(WorkflowHost.Save("Grid " + Guid.NewGuid().ToString("N").Substring(0, 6)), (host, editor, list, tree) =>
            {
                // Each type that TaskSerializer reads from a saved workflow (a public, concrete Task with a public parameterless constructor, in the program folder's Quaberia.*.dll, which hold every task)
                // made by that constructor as its XmlSerializer makes it, and shown in the editor's grid (by categories) as its list selection shows it.
                var grid = DesignerHost.Find<PropertyGrid>(editor).Single();
                var lost = new List<string>();
                foreach (var type in Directory.GetFiles(WorkflowHost.ProgramFolder, "Quaberia.*.dll").SelectMany(f => Assembly.Load(Path.GetFileNameWithoutExtension(f)).GetTypes())
                    .Where(t => t.IsSubclassOf(typeof(Task)) && t.IsVisible && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    // A constructor that throws here throws in the loader too, so the program cannot make that task either (VelriRen's SOAP downloads, whose export
                    // settings look the local time zone up by display name, where Mono's is "UTC" and no zone has that name).
                    Task task;
                    try { task = (Task)Activator.CreateInstance(type); }
                    catch (TargetInvocationException) { continue; }
                    task.Parent = editor.Workflow;
                    grid.SelectedObject = task;
                    var root = grid.SelectedGridItem;
                    while (root.Parent != null) root = root.Parent;
                    var shown = root.GridItems.Cast<GridItem>().SelectMany(i => i.GridItemType == GridItemType.Category ? i.GridItems.Cast<GridItem>() : new[] { i }).Select(i => i.PropertyDescriptor.Name);
                    var missing = TypeDescriptor.GetProperties(task, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => p.Name).Except(shown).ToList();
                    if (missing.Any()) lost.Add(type.FullName + ": " + string.Join(", ", missing));
                }
                Assert.True(lost.Count == 0, lost.Count + " task types miss properties in the grid:\n" + string.Join("\n", lost));
            });
        }
    }
}
