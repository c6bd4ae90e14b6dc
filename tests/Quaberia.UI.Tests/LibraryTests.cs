using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;
using Quaberia.Tests.Shared;
using Quaberia.UI.Panels;
using Xunit;

namespace Quaberia.UI.Tests
{
    public class LibraryTests
    {
        /// <summary>The library's tree of the designer.</summary>
        internal static TreeView Tree(DesignerHost host) => DesignerHost.Field<TreeView>(DesignerHost.Find<LibraryPanel>(host.Designer).Single(), "tvLibrary");

        /// <summary>Opens a node's menu as Mono's tree does for a right-click (WM_CONTEXTMENU on the selected node) and clicks an item of it.</summary>
        internal static void ClickMenu(TreeView tree, TreeNode node, string item)
        {
            tree.SelectedNode = node;
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { Message.Create(tree.Handle, 0x7B, tree.Handle, new IntPtr(-1)) });
            Assert.True(node.ContextMenuStrip.Visible);
            node.ContextMenuStrip.Items[item].PerformClick();
            node.ContextMenuStrip.Close();
            Application.DoEvents();
        }

        [Fact]
        public void MenuOpenedOnAWorkflowRenamesAndClonesIt()
        {
            var name = "Menu " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var find = new FindAndReplaceText { Name = "Find", OutputFile = new QuaberiaObject("out.txt") };
            var link = new TaskPropertyPointer { TaskId = find.Id, PropertyName = "OutputFile" };
            var path = WorkflowHost.Save(name, find, new FindAndReplaceText { Name = "Link", InputFile = new QuaberiaObject(QuaberiaObjectType.TaskProperty, link) });
            using (var host = new DesignerHost())
            {
                var tree = Tree(host);
                var node = DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == name);
                ClickMenu(tree, node, "renameToolStripMenuItem");
                DesignerHost.Find<TextBox>(tree).Single().Text = name + " B";
                node.EndEdit(false);
                var renamed = Path.Combine(RunTime.WorkflowDirectory, name + " B.wkf");
                Assert.True(File.Exists(renamed) && !File.Exists(path));

                ClickMenu(tree, node, "cloneToolStripMenuItem");
                var clone = node.Parent.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(name + " B") && n != node);
                Assert.Equal(Path.GetFileNameWithoutExtension(clone.Tag.ToString()), clone.Text);
                var copy = RunTime.LoadWorkflow(Path.Combine(RunTime.WorkflowDirectory, clone.Tag.ToString()), new MemoryLog()).Workflow;
                Assert.Equal(new[] { "Find", "Link" }, copy.Tasks.Select(t => t.Name));
                // The copy's link reads the copy's Find task, not the original's.
                Assert.Same(((FindAndReplaceText)copy.Tasks[0]).OutputFile, ((TaskPropertyPointer)((FindAndReplaceText)copy.Tasks[1]).InputFile.Value).GetPropertyValue(copy));
            }
        }

        [Fact]
        public void DeleteRefusesTheOpenWorkflowInAFolder()
        {
            var folder = "Open " + Guid.NewGuid().ToString("N").Substring(0, 6);
            WorkflowHost.Init();
            Directory.CreateDirectory(Path.Combine(RunTime.WorkflowDirectory, folder));
            var path = WorkflowHost.Save(Path.Combine(folder, "Daily"), new FindAndReplaceText { Name = "Find" });
            using (var host = new DesignerHost(path))
            using (var answers = new DialogAnswerer())
            {
                var tree = Tree(host);
                var node = DesignerTests.Nodes(tree.Nodes).Single(n => n.Parent?.Text == folder);
                ClickMenu(tree, node, "deleteToolStripMenuItem");
                Assert.Equal(new[] { "You can't delete the file that is currently open." }, answers.Messages);
                Assert.True(File.Exists(path));
                Assert.Same(tree, node.TreeView);
            }
        }

        [Fact]
        public void AUserWhoMayOnlyViewWorkflowsCannotDeleteAFolderFromItsMenu()
        {
            var folder = "Kept " + Guid.NewGuid().ToString("N").Substring(0, 6);
            WorkflowHost.Init();
            Directory.CreateDirectory(Path.Combine(RunTime.WorkflowDirectory, folder));
            WorkflowHost.Save(Path.Combine(folder, "Daily"), new FindAndReplaceText { Name = "Find" });
            using (var host = new DesignerHost())
            using (new DialogAnswerer())
            {
                var right = DesignerHost.Field<User>(RunTime.UserManager, "_activeUser").AccessRights.Single(a => a.Area == "Workflows");
                var access = right.Access;
                right.Access = AccessLevel.View;
                try
                {
                    var tree = Tree(host);
                    ClickMenu(tree, DesignerTests.Nodes(tree.Nodes).Single(n => n.Text == folder), "deleteToolStripMenuItem");
                }
                finally
                {
                    right.Access = access;
                }
                Assert.True(Directory.Exists(Path.Combine(RunTime.WorkflowDirectory, folder)));
            }
        }
    }
}
