/*
 * Builds the editor's right-click menu, where each item calls a method on the editor it was built
 * for: comment toggling, folding, undo and redo, clipboard actions and select all. The constructor
 * subscribes to that editor's MouseDown event, and the handler recomputes which items are enabled
 * from the editor's current state. So item states are refreshed on each right-button press over
 * the editor.
 */
using System.Windows.Forms;
using Quaberia.Core.UI;

namespace Quaberia.Core.UI
{
    public class QuaberiaScintillaContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// The editor this menu acts on; it is set once in the constructor and read by every item's
        /// click handler and by the enable refresh.
        /// </summary>
        private QuaberiaScintilla _parent;

        private readonly ToolStripMenuItem _miComment;
        private readonly ToolStripMenuItem _miCollapseCurrentLevel;
        private readonly ToolStripMenuItem _miExpandCurrentLevel;
        private readonly ToolStripMenuItem _miCollapseAll;
        private readonly ToolStripMenuItem _miExpandAll;
        private readonly ToolStripMenuItem _miUndo;
        private readonly ToolStripMenuItem _miRedo;
        private readonly ToolStripMenuItem _miCut;
        private readonly ToolStripMenuItem _miCopy;
        private readonly ToolStripMenuItem _miPaste;
        private readonly ToolStripMenuItem _miDelete;
        private readonly ToolStripMenuItem _miSelectAll;

        public QuaberiaScintillaContextMenu(QuaberiaScintilla parent) {
            _parent = parent;

            // ToggleComment inserts or removes XML-style comment markers, so this item is only
            // enabled while CanToggleComment reports the XML lexer.
            _miComment = new ToolStripMenuItem("Comment/Uncomment", null, (s, ea) => { _parent.ToggleComment(); }, Keys.Q | Keys.Control);
            this.Items.Add(_miComment);

            this.Items.Add(new ToolStripSeparator());

            // Passes the fold level of the caret's line to UpdateFolds, which contracts every fold
            // header at that level or deeper, after colourising the whole document.
            _miCollapseCurrentLevel = new ToolStripMenuItem("Collapse This Level", null, (s, ea) => { _parent.UpdateCurrentFoldLevel(ScintillaNET.FoldAction.Contract); }, Keys.F | Keys.Control | Keys.Alt);
            this.Items.Add(_miCollapseCurrentLevel);
            _miExpandCurrentLevel = new ToolStripMenuItem("Expand This Level", null, (s, ea) => { _parent.UpdateCurrentFoldLevel(ScintillaNET.FoldAction.Expand); }, Keys.F | Keys.Shift | Keys.Control | Keys.Alt);
            this.Items.Add(_miExpandCurrentLevel);
            // Uses UpdateFolds' default level of 1024, so every fold header at or above that level
            // is affected.
            _miCollapseAll = new ToolStripMenuItem("Collapse All", null, (s, ea) => { _parent.UpdateFolds(ScintillaNET.FoldAction.Contract); }, Keys.Space | Keys.Alt | Keys.ShiftKey);
            this.Items.Add(_miCollapseAll);
            _miExpandAll = new ToolStripMenuItem("Expand All", null, (s, ea) => { _parent.UpdateFolds(ScintillaNET.FoldAction.Expand); }, Keys.Space | Keys.Alt | Keys.Shift | Keys.ShiftKey);
            this.Items.Add(_miExpandAll);

            this.Items.Add(new ToolStripSeparator());
            
            _miUndo = new ToolStripMenuItem("Undo", null , (s, ea) => { _parent.Undo(); }, Keys.Z | Keys.Control);
            this.Items.Add(_miUndo);
            _miRedo = new ToolStripMenuItem("Redo", null, (s, ea) => { _parent.Redo(); }, Keys.Y | Keys.Control);
            this.Items.Add(_miRedo);

            this.Items.Add(new ToolStripSeparator());

            _miCut = new ToolStripMenuItem("Cut", null, (s, ea) => { _parent.Cut(); }, Keys.X | Keys.Control);
            this.Items.Add(_miCut);
            _miCopy = new ToolStripMenuItem("Copy", null, (s, ea) => { _parent.Copy(); }, Keys.C | Keys.Control);
            this.Items.Add(_miCopy);
            _miPaste = new ToolStripMenuItem("Paste", null, (s, ea) => { _parent.Paste(); }, Keys.V | Keys.Control);
            this.Items.Add(_miPaste);
            // Deletes by replacing the selection with an empty string; unlike the other editing
            // items it has no shortcut key.
            _miDelete = new ToolStripMenuItem("Delete", null, (s, ea) => { _parent.ReplaceSelection(""); });
            this.Items.Add(_miDelete);

            this.Items.Add(new ToolStripSeparator());
            
            _miSelectAll = new ToolStripMenuItem("Select All", null, (s, ea) => { _parent.SelectAll(); }, Keys.A | Keys.Control);
            this.Items.Add(_miSelectAll);

            // Without this subscription the enabled states set below would never be recomputed.
            _parent.MouseDown += QuaberiaScintilla_MouseDown;
        }

        private void QuaberiaScintilla_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right-button press refreshes the items, so a menu opened without one keeps
            // the states from the last right-click.
            if (e.Button == MouseButtons.Right)
            {
                // Update the menu item based on the current state of scintilla
                _miComment.Enabled = _parent.CanToggleComment;
                _miCollapseCurrentLevel.Enabled = _miExpandCurrentLevel.Enabled = _miCollapseAll.Enabled = _miExpandAll.Enabled = _parent.Lines.Count > 0;
                _miUndo.Enabled = _parent.CanUndo;
                _miRedo.Enabled = _parent.CanRedo;
                // Cut, Paste and Delete also require the editor not to be read-only, while Copy
                // needs only a non-empty selection.
                _miCut.Enabled = _parent.ReadOnly == false && _parent.SelectedText.Length > 0;
                _miCopy.Enabled = _parent.SelectedText.Length > 0;
                _miPaste.Enabled = _parent.ReadOnly == false && _parent.CanPaste;
                _miDelete.Enabled = _parent.ReadOnly == false && _parent.SelectedText.Length > 0;
                // Disabled when the editor is empty or everything is already selected; for
                // example, 120 characters with all 120 selected disables it.
                _miSelectAll.Enabled = _parent.TextLength > 0 && _parent.TextLength != _parent.SelectedText.Length;
            }
        }
    }
}
