/*
 * Adds WinForms TreeView helpers for casting an event sender, checking for a selected node that
 * carries a Tag, and scrolling a line when the cursor nears the top or bottom edge. It also
 * recursively fills a node with the folders and files of a directory. The scrolling sends the
 * Win32 WM_VSCROLL message through SendMessage.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class TreeViewExtensions {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// WM_VSCROLL takes wParam 0 to scroll one line up and 1 to scroll one line down.
        /// </summary>
        private const int WM_VSCROLL = 277;

        /// <summary>
        /// The receiver is not used; the sender is returned as a TreeView, or null when it is
        /// anything else.
        /// </summary>
        public static TreeView GetFromSender(this TreeView treeView, object sender) {
            TreeView tv = null;
            if (sender != null && sender is TreeView) {
                tv = (TreeView)sender;
            }
            return tv;
        }

        public static bool IsNotNull(this TreeView treeView) {
            bool nn = false;
            // This is true only when the tree, its selected node and that node's Tag are all set.
            if (treeView != null && treeView.SelectedNode != null && treeView.SelectedNode.Tag != null) {
                nn = true;
            }
            return nn;
        }

        public static void AutoScroll(this TreeView control) {
            //Preven TreeView node dragging from scrolling pass the edges.
            Point p = control.PointToClient(Cursor.Position);
            // The edge zone is 20 pixels. With Height 200, a cursor at Y 185 gives 205 > 200 and
            // scrolls down, and Y 10 scrolls up. Each call moves at most one line.
            if (p.Y + 20 > control.Height) {
                SendMessage(control.Handle, WM_VSCROLL, (IntPtr)1, IntPtr.Zero);
            } else {
                if (p.Y < 20) {
                    SendMessage(control.Handle, WM_VSCROLL, (IntPtr)0, IntPtr.Zero);
                }
            }
        }

        public static void PopulateFromFilesystem(this TreeNode node, String dir, String searchPattern, ContextMenuStrip strip, int folderImageIndex, int fileImageIndex) {
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
            // Folders come first, recursively, each with the folder image; files matching the
            // cleaned pattern come after them at each level.
            searchPattern = searchPattern ?? String.Empty;

            //Use a regex search pattern for TreeView filtering
            //Remove characters that can't occur in a filename, but preserve the '?' and '*' (to use as regex wildcards).
            var invalidChars = System.IO.Path.GetInvalidFileNameChars().ToList();
            // Characters that are invalid in file names are stripped from the pattern. * and ? are
            // kept because EnumerateFiles treats them as wildcards.
            invalidChars.Remove('*');
            invalidChars.Remove('?');
            invalidChars
                .ForEach((c) => {
                    searchPattern = searchPattern.Replace(c.ToString(), "");
                });

            foreach (DirectoryInfo d in dirInfo.GetDirectories()) {
                TreeNode tNode = new TreeNode(d.Name) { Text = d.Name };
                tNode.ContextMenuStrip = strip;
                tNode.ImageIndex = tNode.SelectedImageIndex = folderImageIndex;
                // The child node is filled with its whole subtree before it is added, so the
                // entire directory tree is read in one call.
                tNode.PopulateFromFilesystem(d.FullName, searchPattern, strip, folderImageIndex, fileImageIndex);
                node.Nodes.Add(tNode);
            }

            // An empty pattern lists every file.
            IEnumerable<FileInfo> files = String.IsNullOrEmpty(searchPattern) ? dirInfo.EnumerateFiles() : dirInfo.EnumerateFiles(searchPattern);
            foreach (FileInfo file in files) {
                // Name and Text drop the extension while Tag keeps the full file name, so "a.txt"
                // and "a.log" show the same text.
                node.Nodes.Add(new TreeNode() { Name = Path.GetFileNameWithoutExtension(file.FullName), Text = Path.GetFileNameWithoutExtension(file.FullName), Tag = file.Name, ImageIndex = fileImageIndex, SelectedImageIndex = fileImageIndex, ContextMenuStrip = strip });
            }
        }
    }
}
