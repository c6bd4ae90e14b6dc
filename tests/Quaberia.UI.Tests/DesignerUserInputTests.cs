using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;
using Quaberia.Filesystem;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.UI.Tests
{
    /// <summary>The designer worked as a user works it: a value typed into the grid, a right-click in the task library, Send Statistics without an address.</summary>
    public class DesignerUserInputTests
    {
        [Fact]
        public void AValueTypedIntoTheGridIsSavedBeforeRun()
        {
            var folder = WorkflowHost.NewFolder("typed");
            File.WriteAllText(Path.Combine(folder, "pets.txt"), "cat\n");
            var task = new FindAndReplaceText { Name = "Cats", OverwriteInputFile = false };
            task.InputFile.Value = Path.Combine(folder, "pets.txt");
            task.OutputFile.Value = Path.Combine(folder, "out.txt");
            task.Find.Value = "cat";
            task.Replace.Value = "dog";
            var path = WorkflowHost.Save("Typed " + Guid.NewGuid().ToString("N").Substring(0, 6), task);

            using (var host = new DesignerHost(path))
            {
                var editor = host.Designer.Editor;
                DesignerHost.Find<ListView>((Control)editor).Single().Items[0].Selected = true;
                DesignerTests.EditProperty(DesignerHost.Find<PropertyGrid>((Control)editor).Single(), "Replace", "wolf");

                host.Click("run");
                Assert.Equal("wolf\n", File.ReadAllText(Path.Combine(folder, "out.txt")));
                Assert.Equal("wolf", ((FindAndReplaceText)editor.Workflow.Tasks[0]).Replace.Value);
            }
        }

        /// <summary>Clicks a node of the tree with the given button through the X server, as a user does, and lets the designer handle it.</summary>
        private static void Click(TreeView tree, TreeNode node, int button)
        {
            var point = tree.PointToScreen(new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
            DesignerHost.Xdotool($"mousemove {point.X} {point.Y} click {button}");
        }

        [Fact]
        public void TheTaskLibrarysRightClickActsOnTheClickedNode()
        {
            using (var host = new DesignerHost(WorkflowHost.Save("Library " + Guid.NewGuid().ToString("N").Substring(0, 6))))
            {
                var tree = DesignerHost.Find<TreeView>(host.Designer).First(t => t.Parent is TaskLibrary);
                var taskNode = DesignerTests.Nodes(tree.Nodes).First(n => n.Tag is TaskInfo info && info.TypeName == typeof(FindAndReplaceText).FullName);
                var tab = (TabPage)tree.Parent.Parent;
                ((TabControl)tab.Parent).SelectedTab = tab;
                var folder = taskNode.Parent;
                folder.EnsureVisible();
                taskNode.EnsureVisible();
                var addTask = folder.ContextMenuStrip.Items.Find("addTaskToolStripMenuItem", false).Single();

                Click(tree, taskNode, 1);
                Click(tree, folder, 3);
                Assert.True(folder.ContextMenuStrip.Visible);
                Assert.False(addTask.Enabled);
                folder.ContextMenuStrip.Close();

                Click(tree, taskNode, 3);
                Assert.True(addTask.Enabled);
                folder.ContextMenuStrip.Close();
            }
        }

        [Fact]
        public void SendStatisticsWithoutAnAddressTellsTheUserAndSendsNothing()
        {
            using (new DesignerHost())
            using (var form = new SendStatisticsEmailForm(true, "Customers", "1", "2", "3", "4"))
            using (var answers = new DialogAnswerer())
            {
                form.Show();
                DesignerHost.Find<Button>(form).Single(b => b.Text == "&Send").PerformClick();
                Application.DoEvents();
                Assert.Equal("Enter the address to send the statistics to.", Assert.Single(answers.Messages));
                Assert.True(form.Visible);
            }
        }
    }
}
