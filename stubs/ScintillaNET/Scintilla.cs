// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves.
// A multi-line TextBox holds, edits and searches the text; positions are character offsets.
// Typing goes through the insert-check and char-added hooks, undo and redo keep every change
// (grouped between BeginUndoAction and EndUndoAction), and the autocompletion list is a list
// box shown under the caret. Styles, margins, markers and the lexer are kept as values; the
// default style sets the control's font and colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : TextBox
    {
        /// <summary>One change: at Position, Removed was replaced by Inserted.</summary>
        private class Edit
        {
            public int Position;
            public string Removed;
            public string Inserted;
            public int Group;
        }

        private readonly List<Edit> _undo = new List<Edit>();
        private readonly List<Edit> _redo = new List<Edit>();
        private string _lastText = string.Empty;
        private string _savePoint = string.Empty;
        private bool _replaying;
        private int _undoDepth;
        private int _group;
        private int _groupCount;

        private TextLines _textLines;
        internal readonly HashSet<int> ContractedLines = new HashSet<int>();

        private Document _document;
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        private readonly string[] _keywords = new string[9];

        private ListBox _autoCList;
        private int _autoCStart;
        private string _autoCFillUps = string.Empty;
        private readonly Dictionary<int, Image> _images = new Dictionary<int, Image>();

        public Scintilla()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            HideSelection = false;
            MaxLength = int.MaxValue;
            Lines = new LineCollection(this);
            ApplyDefaultStyle();
        }

        #region Text and lines

        public new LineCollection Lines { get; }

        internal TextLines TextLines
        {
            get
            {
                string text = Text;
                if (_textLines == null || _textLines.Text != text)
                {
                    _textLines = new TextLines(text);
                }
                return _textLines;
            }
        }

        public int CurrentPosition => SelectionStart + SelectionLength;

        public int CurrentLine => LineFromPosition(CurrentPosition);

        public int SelectionEnd => SelectionStart + SelectionLength;

        public int LineFromPosition(int position) => TextLines.LineFromPosition(position);

        public string GetTextRange(int position, int length) => Text.Substring(position, length);

        public int CharPositionFromPoint(int x, int y) => GetCharIndexFromPosition(new Point(x, y));

        public Document Document
        {
            get { return new Document(Text); }
            set
            {
                if (_document != null)
                {
                    ReleaseDocument(_document);
                }
                _document = value;
                value.References++;
                Text = value.Text ?? string.Empty;
                EmptyUndoBuffer();
                SetSavePoint();
            }
        }

        public ILoader CreateLoader(int length) => new Loader(length);

        public void ReleaseDocument(Document document)
        {
            document.Release();
        }

        #endregion

        #region Editing

        /// <summary>
        /// Replaces a range, after the insert check. Positions after the range move with the text;
        /// a position at an insertion point stays before the inserted text.
        /// </summary>
        private string ReplaceRange(int start, int length, string text)
        {
            if (text.Length > 0)
            {
                var check = new InsertCheckEventArgs(start, text);
                OnInsertCheck(check);
                text = check.Text ?? string.Empty;
            }

            int selectionStart = SelectionStart, selectionEnd = SelectionEnd, delta = text.Length - length;
            Func<int, int> move = p => p <= start ? p : p >= start + length ? p + delta : start;

            BeginUndoAction();
            Select(start, length);
            SelectedText = text;
            EndUndoAction();

            Select(move(selectionStart), move(selectionEnd) - move(selectionStart));
            return text;
        }

        public void InsertText(int position, string text)
        {
            ReplaceRange(position < 0 ? CurrentPosition : position, 0, text);
        }

        public void DeleteRange(int position, int length)
        {
            ReplaceRange(position, length, string.Empty);
        }

        public void ReplaceSelection(string text)
        {
            int start = SelectionStart;
            text = ReplaceRange(start, SelectionLength, text);
            Select(start + text.Length, 0);
            ScrollToCaret();
        }

        public new void Paste()
        {
            if (!ReadOnly && Clipboard.ContainsText())
            {
                ReplaceSelection(Clipboard.GetText());
            }
        }

        public bool CanPaste => !ReadOnly && Clipboard.ContainsText();

        protected virtual void OnInsertCheck(InsertCheckEventArgs e)
        {
        }

        protected virtual void OnCharAdded(CharAddedEventArgs e)
        {
        }

        /// <summary>Types text at the caret as the keyboard does: insert check, then char added.</summary>
        private void TypeText(string text)
        {
            char added = text[text.Length - 1];
            bool fillUp = AutoCActive && _autoCFillUps.IndexOf(added) >= 0;
            if (fillUp)
            {
                AutoCComplete();
            }
            ReplaceSelection(text);
            OnCharAdded(new CharAddedEventArgs(added));
            if (AutoCActive && !fillUp)
            {
                AutoCMoveToCurrentWord(true);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !ReadOnly && e.KeyChar >= ' ')
            {
                e.Handled = true;
                TypeText(e.KeyChar.ToString());
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }

            bool handled = true;
            if (AutoCActive && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                _autoCList.SelectedIndex = Math.Max(0, Math.Min(_autoCList.Items.Count - 1, _autoCList.SelectedIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
            }
            else if (AutoCActive && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab))
            {
                AutoCComplete();
            }
            else if (AutoCActive && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home
                || e.KeyCode == Keys.End || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Delete))
            {
                AutoCCancel();
                handled = e.KeyCode == Keys.Escape;
            }
            else if (ReadOnly || e.Control || e.Alt)
            {
                handled = false;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                TypeText(Environment.NewLine);
            }
            else if (e.KeyCode == Keys.Tab && !e.Shift)
            {
                TypeText("\t");
            }
            else if (e.KeyCode == Keys.Back)
            {
                int caret = SelectionStart;
                if (SelectionLength > 0)
                {
                    ReplaceSelection(string.Empty);
                }
                else if (caret > 0)
                {
                    int length = caret > 1 && Text.Substring(caret - 2, 2) == "\r\n" ? 2 : 1;
                    DeleteRange(caret - length, length);
                    ScrollToCaret();
                }
                if (AutoCActive)
                {
                    if (CurrentPosition < _autoCStart)
                    {
                        AutoCCancel();
                    }
                    else
                    {
                        AutoCMoveToCurrentWord(true);
                    }
                }
            }
            else
            {
                handled = false;
            }

            if (handled)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Undo, redo and paste go through the control's own history.
            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                    Undo();
                    return true;
                case Keys.Control | Keys.Y:
                    Redo();
                    return true;
                case Keys.Control | Keys.V:
                    Paste();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            AutoCCancel();
            base.OnMouseDown(e);
        }

        #endregion

        #region Undo and save point

        protected override void OnTextChanged(EventArgs e)
        {
            // Every change, typed or set, is recorded as the part that differs from the last text.
            string text = Text;
            if (!_replaying && text != _lastText)
            {
                int prefix = 0;
                while (prefix < text.Length && prefix < _lastText.Length && text[prefix] == _lastText[prefix])
                {
                    prefix++;
                }
                int suffix = 0;
                while (suffix < text.Length - prefix && suffix < _lastText.Length - prefix
                    && text[text.Length - 1 - suffix] == _lastText[_lastText.Length - 1 - suffix])
                {
                    suffix++;
                }
                _undo.Add(new Edit
                {
                    Position = prefix,
                    Removed = _lastText.Substring(prefix, _lastText.Length - prefix - suffix),
                    Inserted = text.Substring(prefix, text.Length - prefix - suffix),
                    Group = _undoDepth > 0 ? _group : ++_groupCount
                });
                _redo.Clear();
            }
            _lastText = text;
            base.OnTextChanged(e);
        }

        public void BeginUndoAction()
        {
            if (_undoDepth++ == 0)
            {
                _group = ++_groupCount;
            }
        }

        public void EndUndoAction()
        {
            if (_undoDepth > 0)
            {
                _undoDepth--;
            }
        }

        public new bool CanUndo => _undo.Count > 0;

        public bool CanRedo => _redo.Count > 0;

        public new void Undo()
        {
            Replay(_undo, _redo, true);
        }

        public void Redo()
        {
            Replay(_redo, _undo, false);
        }

        /// <summary>Takes back (or does again) the last group of changes and moves them to the other list.</summary>
        private void Replay(List<Edit> from, List<Edit> to, bool undo)
        {
            if (from.Count == 0)
            {
                return;
            }
            int group = from[from.Count - 1].Group;
            while (from.Count > 0 && from[from.Count - 1].Group == group)
            {
                Edit edit = from[from.Count - 1];
                from.RemoveAt(from.Count - 1);
                string remove = undo ? edit.Inserted : edit.Removed, insert = undo ? edit.Removed : edit.Inserted;

                _replaying = true;
                try
                {
                    Select(edit.Position, remove.Length);
                    SelectedText = insert;
                }
                finally
                {
                    _replaying = false;
                }
                Select(edit.Position + insert.Length, 0);
                to.Add(edit);
            }
            ScrollToCaret();
        }

        public void EmptyUndoBuffer()
        {
            _undo.Clear();
            _redo.Clear();
            _lastText = Text;
        }

        public void SetSavePoint()
        {
            _savePoint = Text;
        }

        /// <summary>True while the text differs from the text at the last save point.</summary>
        public new bool Modified => Text != _savePoint;

        #endregion

        #region Selection, target and search

        public void SetSelection(int caret, int anchor)
        {
            Select(Math.Min(caret, anchor), Math.Abs(caret - anchor));
        }

        public void SetEmptySelection(int position)
        {
            Select(position, 0);
        }

        public void GotoPosition(int position)
        {
            Select(position, 0);
            ScrollToCaret();
        }

        public void ScrollRange(int start, int end)
        {
            ScrollToCaret();
        }

        public int TargetStart { get; set; }

        public int TargetEnd { get; set; }

        public SearchFlags SearchFlags { get; set; }

        /// <summary>
        /// Finds text between TargetStart and TargetEnd, ignoring case. A match becomes the new
        /// target and its start is returned; otherwise -1.
        /// </summary>
        public int SearchInTarget(string text)
        {
            string all = Text;
            int start = Math.Min(TargetStart, all.Length), end = Math.Min(Math.Max(TargetEnd, start), all.Length);
            int index = all.IndexOf(text, start, end - start, StringComparison.OrdinalIgnoreCase);
            if (index >= 0)
            {
                TargetStart = index;
                TargetEnd = index + text.Length;
            }
            return index;
        }

        public int ReplaceTarget(string text)
        {
            text = ReplaceRange(TargetStart, TargetEnd - TargetStart, text);
            TargetEnd = TargetStart + text.Length;
            return text.Length;
        }

        public ItemCollection<Indicator> Indicators { get; } = new ItemCollection<Indicator>();

        public int IndicatorCurrent { get; set; }

        public void IndicatorFillRange(int position, int length)
        {
            Indicators[IndicatorCurrent].Fill(position, position + length);
        }

        public void IndicatorClearRange(int position, int length)
        {
            Indicators[IndicatorCurrent].Clear(position, position + length);
        }

        #endregion

        #region Folding

        public AutomaticFold AutomaticFold { get; set; }

        internal void SetFold(int line, FoldAction action)
        {
            if (action == FoldAction.Contract)
            {
                ContractedLines.Add(line);
            }
            else
            {
                ContractedLines.Remove(line);
            }
        }

        /// <summary>Fold levels are worked out from the text when read, so nothing waits to be styled.</summary>
        public void Colorize(int startPosition, int endPosition)
        {
        }

        #endregion

        #region Styles, lexer and view settings

        public ItemCollection<Style> Styles { get; } = new ItemCollection<Style>();

        public ItemCollection<Margin> Margins { get; } = new ItemCollection<Margin>();

        public ItemCollection<Marker> Markers { get; } = new ItemCollection<Marker>();

        public Lexer Lexer { get; set; } = Lexer.Null;

        public IndentView IndentationGuides { get; set; }

        public int ScrollWidth { get; set; } = 2000;

        public void StyleResetDefault()
        {
            Styles[Style.Default].CopyFrom(new Style());
        }

        /// <summary>Gives every style the default style's look, and the control its font and colours.</summary>
        public void StyleClearAll()
        {
            Style style = Styles[Style.Default];
            foreach (Style other in Styles.Created)
            {
                if (other != style)
                {
                    other.CopyFrom(style);
                }
            }
            ApplyDefaultStyle();
        }

        private void ApplyDefaultStyle()
        {
            Style style = Styles[Style.Default];
            Font = style.CreateFont();
            ForeColor = style.ForeColor;
            BackColor = style.BackColor;
        }

        public int TextWidth(int style, string text)
        {
            using (Font font = Styles[style].CreateFont())
            {
                return TextRenderer.MeasureText(text, font).Width;
            }
        }

        public void SetProperty(string name, string value)
        {
            _properties[name] = value;
        }

        public void SetKeywords(int set, string keywords)
        {
            _keywords[set] = keywords;
        }

        #endregion

        #region Autocompletion

        public bool AutoCActive => _autoCList != null && _autoCList.Visible;

        public bool AutoCIgnoreCase { get; set; }

        public int AutoCMaxHeight { get; set; } = 5;

        public void RegisterRgbaImage(int type, Bitmap image)
        {
            _images[type] = image;
        }

        public void AutoCSetFillUps(string chars)
        {
            _autoCFillUps = chars ?? string.Empty;
        }

        /// <summary>
        /// Shows the words of a space-separated list under the caret; each word may end in "?n",
        /// the number of a registered image. lenEntered characters before the caret are replaced
        /// when a word is chosen.
        /// </summary>
        public void AutoCShow(int lenEntered, string itemList)
        {
            if (_autoCList == null)
            {
                _autoCList = new ListBox { DrawMode = DrawMode.OwnerDrawFixed, TabStop = false, Width = 250, Visible = false };
                _autoCList.DrawItem += AutoCDrawItem;
                _autoCList.DoubleClick += (s, e) => { AutoCComplete(); Focus(); };
                Controls.Add(_autoCList);
            }

            _autoCStart = CurrentPosition - lenEntered;
            _autoCList.Items.Clear();
            _autoCList.Items.AddRange(itemList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            if (_autoCList.Items.Count == 0)
            {
                _autoCList.Visible = false;
                return;
            }

            _autoCList.Height = Math.Min(_autoCList.Items.Count, AutoCMaxHeight) * _autoCList.ItemHeight + 4;
            Point caret = GetPositionFromCharIndex(Math.Max(0, Math.Min(_autoCStart, TextLength - 1)));
            _autoCList.Location = new Point(Math.Max(0, caret.X), caret.Y + Font.Height);
            _autoCList.Visible = true;
            AutoCMoveToCurrentWord(false);
        }

        private static string AutoCItemText(object item)
        {
            string text = (string)item;
            int mark = text.LastIndexOf('?');
            return mark > 0 ? text.Substring(0, mark) : text;
        }

        private void AutoCDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();
            string item = (string)_autoCList.Items[e.Index];
            int mark = item.LastIndexOf('?');
            if (mark > 0 && int.TryParse(item.Substring(mark + 1), out int type) && _images.TryGetValue(type, out Image image))
            {
                e.Graphics.DrawImage(image, e.Bounds.X, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
            }
            TextRenderer.DrawText(e.Graphics, AutoCItemText(item), e.Font, new Point(e.Bounds.X + e.Bounds.Height + 2, e.Bounds.Y), e.ForeColor);
            e.DrawFocusRectangle();
        }

        /// <summary>Selects the first word that starts with the text typed since the list opened.</summary>
        private void AutoCMoveToCurrentWord(bool cancelWithoutMatch)
        {
            string typed = GetTextRange(_autoCStart, Math.Max(0, CurrentPosition - _autoCStart));
            StringComparison comparison = AutoCIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            for (int i = 0; i < _autoCList.Items.Count; i++)
            {
                if (AutoCItemText(_autoCList.Items[i]).StartsWith(typed, comparison))
                {
                    _autoCList.SelectedIndex = i;
                    return;
                }
            }
            if (cancelWithoutMatch)
            {
                AutoCCancel();
            }
        }

        private void AutoCComplete()
        {
            if (!AutoCActive || _autoCList.SelectedIndex < 0)
            {
                return;
            }
            string word = AutoCItemText(_autoCList.SelectedItem);
            _autoCList.Visible = false;
            word = ReplaceRange(_autoCStart, Math.Max(0, CurrentPosition - _autoCStart), word);
            Select(_autoCStart + word.Length, 0);
        }

        private void AutoCCancel()
        {
            if (AutoCActive)
            {
                _autoCList.Visible = false;
                OnAutoCCancelled(EventArgs.Empty);
            }
        }

        protected virtual void OnAutoCCancelled(EventArgs e)
        {
        }

        #endregion
    }
}
