using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ScintillaNET;
using System.Text.RegularExpressions;
using System.Security;
using Quaberia.Core.Intellisense;
using System.Threading.Tasks;
using System.IO;
using System.Threading;
using Quaberia.Common.Encryption;
using Quaberia.Core.Extensions;
using System.Drawing;
using System.Data.SqlClient;

namespace Quaberia.Core.UI
{
    public class QuaberiaScintilla : Scintilla
    {
        public delegate void LanguangeChanged();
        public event LanguangeChanged LanguageChanged;

        public string Language {
            get {
                return _language;
            }
            set {
                // A null value is ignored. Any other value resets the lexer and all styles, but
                // LanguageChanged fires only when the normalised name differs. ".xml" followed by
                // "xml" raises no event.
                if(value != null)
                {
                    string vOldLanguage = _language;
                    string vNewLanguage = this.SetLexerAndStyle(value);

                    if (vOldLanguage != vNewLanguage)
                    {
                        _language = vNewLanguage;
                        if (LanguageChanged != null)
                        {
                            LanguageChanged();
                        }
                    }
                }
            }
        }
        public IIntellisenseProvider IntellisenseProvider {
            get {
                return _intellisenseProvider;
            }
            set {
                _intellisenseProvider = value;

                // Initialise runs on every assignment, including a reassignment of the same
                // provider.
                if (_intellisenseProvider != null) {
                    _intellisenseProvider.Initialise(this);
                }
            }
        }

        public const int FindIndicator = 8;

        private string _language;
        private IIntellisenseProvider _intellisenseProvider;
        private ScintillaFindForm _findForm;

        public QuaberiaScintilla() : base() {
            
            this.ScrollWidth = 500;

            // Sets a 20 pixel margin for line number
            this.Margins[0].Width = 20;

            this.Indicators[FindIndicator].Style = IndicatorStyle.StraightBox;
            this.Indicators[FindIndicator].Under = true;
            this.Indicators[FindIndicator].ForeColor = Color.Green;
            this.Indicators[FindIndicator].OutlineAlpha = 85;
            this.Indicators[FindIndicator].Alpha = 85;

            this.Margins[1].Width = 0;
            this.AllowDrop = true;

            #region Fold and Tag Marging
            // Sets the Fold Margin
            this.Margins[2].Type = MarginType.Symbol;
            // This mask is 0xFE000000, the top seven marker bits (25 to 31). These are the folder
            // markers the loop below styles, so only fold symbols draw in this margin.
            this.Margins[2].Mask = 4261412864;
            this.Margins[2].Sensitive = true;

            this.Margins[2].Width = 20;

            // Reset folder markers
            for (int i = Marker.FolderEnd; i <= Marker.FolderOpen; i++)
            {
                this.Markers[i].SetForeColor(SystemColors.ControlLightLight);
                this.Markers[i].SetBackColor(SystemColors.ControlDark);
            }

            // Style the folder markers
            this.Markers[Marker.Folder].Symbol = MarkerSymbol.BoxPlus;
            this.Markers[Marker.Folder].SetBackColor(SystemColors.ControlText);
            this.Markers[Marker.FolderOpen].Symbol = MarkerSymbol.BoxMinus;
            this.Markers[Marker.FolderEnd].Symbol = MarkerSymbol.BoxPlusConnected;
            this.Markers[Marker.FolderEnd].SetBackColor(SystemColors.ControlText);
            this.Markers[Marker.FolderMidTail].Symbol = MarkerSymbol.TCorner;
            this.Markers[Marker.FolderOpenMid].Symbol = MarkerSymbol.BoxMinusConnected;
            this.Markers[Marker.FolderSub].Symbol = MarkerSymbol.VLine;
            this.Markers[Marker.FolderTail].Symbol = MarkerSymbol.LCorner;
            #endregion

            #region Intellisense and Outlining
            // Enable code folding
            this.AutomaticFold = (AutomaticFold.Show | AutomaticFold.Click | AutomaticFold.Change);

            // Mark the Indentation Guides (The little grey diotted lines)
            this.IndentationGuides = IndentView.LookBoth;

            // Init our indentation guide color
            this.Styles[Style.IndentGuide].ForeColor = Color.LightGray;

            // Auto complete Settings
            this.AutoCIgnoreCase = true;
            this.AutoCMaxHeight = 10; //Number of rows shown

            #endregion

            #region Declare DragDrop
            this.DragEnter += new DragEventHandler(scintilla_DragEnter);
            this.DragOver += new DragEventHandler(scintilla_DragOver);
            this.DragDrop += new DragEventHandler(scintilla_DragDrop);
            #endregion

            this.ContextMenuStrip = new QuaberiaScintillaContextMenu(this);
        }

        #region Document Loading
        /// <summary>
        /// Loads the file in the specified path and sets the language from its extension. The method handles decryption when requested.
        /// </summary>
        /// <param name="filePath">The path of the file to load.</param>
        /// <param name="isEncrypted">Whether the file is encrypted.</param>
        public async System.Threading.Tasks.Task LoadDocumentAsync(string filePath, bool isEncrypted = false)
        {
            try
            {
                // Start with an empty document
                this.Document = Document.Empty;

                // The argument is only the loader's starting size; it grows as AddData is called.
                ILoader loader = this.CreateLoader(256);
                if (loader == null)
                {
                    throw new ApplicationException("Unable to create loader.");
                }

                using (var cts = new CancellationTokenSource())
                {
                    // This await keeps the captured context, so the Document assignment runs back
                    // on the UI thread. The reading inside LoadFileAsync can continue elsewhere.
                    Document document = await LoadFileAsync(loader, filePath, isEncrypted, cts.Token);
                    this.Document = document;

                    // Assigning Document adds the control's own reference. Releasing the loader's
                    // reference leaves the control as the only owner, so the text is freed once
                    // the control moves to another document.
                    this.ReleaseDocument(document);
                }

                // Sets the language (and formatting)
                this.Language = Path.GetExtension(filePath);

                // Forces the line-number margin to resize for the new line count. TextChanged
                // handlers receive null EventArgs on this call.
                OnTextChanged(null);
            }
            catch (OperationCanceledException) { }
        }

        private async Task<Document> LoadFileAsync(ILoader loader, string path, bool isEncrypted, CancellationToken cancellationToken)
        {
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
                {
                    Stream cryptoStream = null;
                    StreamReader reader = null;

                    try
                    {
                        //if file is encrypted
                        if (isEncrypted)
                        {
                            //decrypt file before loading into Scintilla
                            cryptoStream = EncryptionHelper.Decrypt(fs, false);

                            //create reader on the cryptoStream
                            reader = new StreamReader(cryptoStream);
                        }
                        else
                        {
                            //create reader on the fs
                            reader = new StreamReader(fs);
                        }
                        int bytesRead = 0;
                        char[] buffer = new char[4096];
                        // ConfigureAwait(false) lets the read loop continue on a pool thread. The
                        // loader is filled off the UI thread and only the finished Document
                        // returns to it.
                        while ((bytesRead = await reader.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(continueOnCapturedContext: false)) > 0)
                        {
                            // Cancellation is checked only between 4096-character chunks, never in
                            // the middle of a read.
                            cancellationToken.ThrowIfCancellationRequested();
                            if (!loader.AddData(buffer, bytesRead))
                            {
                                // Failed to load data into the loader
                                throw new IOException("The data could not be added to the loader.");
                            }
                        }
                        // From here on, the returned Document owns the loaded data, so the loader
                        // is released only on the failure path.
                        return loader.ConvertToDocument();
                    }
                    finally
                    {
                        //close cryptoStream and reader
                        if(cryptoStream != null) cryptoStream.Close();
                        // Closing the reader also closes the stream beneath it. The later dispose
                        // of fs by the using block is a repeated Close, which streams tolerate.
                        if(reader != null) reader.Close();
                    }
                }
            }
            catch
            {
                // On any failure before conversion, the loader's buffered data is freed and the
                // original exception is rethrown unchanged.
                loader.Release();
                throw;
            }
        }
        #endregion

        protected override void OnInsertCheck(InsertCheckEventArgs e)
        {
            try
            {
                // Only inserts that end in a line break get auto-indented, so typed Enter and
                // pasted text ending in a newline are both affected.
                if (e.Text.EndsWith("\r") || e.Text.EndsWith("\n"))
                {
                    int startPos = this.Lines.FromPosition(e.Position).Index;
                    // The line at index 0 never gets auto-indent.
                    if (startPos > 0)
                    {
                        string vLineText = this.Lines[startPos].Text.Replace("\r", string.Empty).Replace("\n", string.Empty);
                        int vLineStart = this.Lines[startPos].Position;
                        int vCharLocation = e.Position - vLineStart;

                        string vBeforeCaretText = vLineText.Substring(0, vCharLocation);

                        // The indent copied is the whole line's leading whitespace, not just the
                        // part before the caret. A line of only whitespace is copied in full.
                        Match vLeadingTabs = Regex.Match(vLineText, @"^\s*");

                        e.Text += vLeadingTabs.Value;
                    }
                }
            }
            catch (Exception)
            {
            }

            base.OnInsertCheck(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Did the number of characters in the line number display change?
            // i.e. nnn VS nn, or nnnn VS nn, etc...
            var maxLineNumberCharLength = this.Lines.Count.ToString().Length;

            // Calculate the width required to display the last line number
            // and include some padding for good measures.
            const int padding = 5;
            // The width fits the widest line number plus 5 pixels. It grows from three to four
            // digits as the count reaches 1000 and is recalculated on every text change.
            this.Margins[0].Width = this.TextWidth(Style.LineNumber, new string('9', maxLineNumberCharLength)) + padding;

            // Carry on with our base method
            base.OnTextChanged(e);
        }

        protected override void OnCharAdded(CharAddedEventArgs e)
        {
            if(this.IntellisenseProvider != null)
            {
                try
                {
                    // Provider exceptions are swallowed so a failing provider never interrupts
                    // typing.
                    this.IntellisenseProvider.ShowIntellisence(this);
                }
                catch(Exception)
                {
                    //ignore intellisense exceptions
                }
            }

            base.OnCharAdded(e);
        }

        protected override void OnAutoCCancelled(EventArgs e)
        {
            if (this.IntellisenseProvider != null)
            {
                // Unlike OnCharAdded, exceptions from the provider are not caught here.
                this.IntellisenseProvider.ShowIntellisence(this);
            }

            base.OnAutoCCancelled(e);
        }

        #region Handlers

        private string SetLexerAndStyle(string language)
        {
            //remove all periods and place string into lower case.
            language = language.Replace(".", "").ToLower();
            //treat xsl and xslt as xml
            if (language == "xsl" || language == "xslt")
            {
                language = "xml";
            }

            // Reset the styles
            this.StyleResetDefault();
            this.Styles[Style.Default].Font = "Consolas";
            this.Styles[Style.Default].Size = 10;
            // StyleClearAll copies the default font to every style. It must run before the
            // per-language styles, or they would be overwritten. It also clears the SQL
            // line-number colours when another language is chosen.
            this.StyleClearAll();

            // Set the XML Lexer
            switch (language)
            {
                case "xml":
                case "html":
                    //Set Lexer for XML
                    this.Lexer = Lexer.Xml;
                    SetXmlStyles();
                    break;
                case "sql":
                    this.Lexer = Lexer.Sql;
                    SetSqlStyles();
                    break;
                case "cs":
                    this.Lexer = Lexer.Cpp;
                    SetCsStyles();
                    break;
                default:
                    //Set Lexer for Text
                    //always force txt in case of unknown extension
                    language = "txt";
                    this.Lexer = Lexer.Null;
                    break;
            };

            // The fold properties are set for every language, including plain text.
            this.SetProperty("fold", "1");
            this.SetProperty("fold.compact", "1");
            this.SetProperty("fold.html", "1");

            return language;
        }

        /// <summary>
        /// This section varies for each page and is used to colourise the contents.
        /// </summary>
        private void SetXmlStyles()
        {
            this.Styles[Style.Xml.Attribute].ForeColor = Color.Red;
            this.Styles[Style.Xml.AttributeUnknown].ForeColor = Color.Red;
            this.Styles[Style.Xml.CData].ForeColor = Color.Orange;
            this.Styles[Style.Xml.Comment].ForeColor = Color.Green;
            this.Styles[Style.Xml.Default].Bold = true;
            this.Styles[Style.Xml.DoubleString].Bold = true;
            this.Styles[Style.Xml.DoubleString].ForeColor = Color.Purple;
            this.Styles[Style.Xml.Number].ForeColor = Color.Red;
            this.Styles[Style.Xml.SingleString].Bold = true;
            this.Styles[Style.Xml.SingleString].ForeColor = Color.Purple;
            this.Styles[Style.Xml.Tag].ForeColor = Color.Blue;
            this.Styles[Style.Xml.TagEnd].ForeColor = Color.Blue;
            this.Styles[Style.Xml.TagUnknown].ForeColor = Color.Blue;
            this.Styles[Style.Xml.XmlEnd].ForeColor = Color.Red;
            this.Styles[Style.Xml.XmlEnd].BackColor = Color.Yellow;
            this.Styles[Style.Xml.XmlStart].ForeColor = Color.Red;
            this.Styles[Style.Xml.XmlStart].BackColor = Color.Yellow;

            this.IndentationGuides = IndentView.LookBoth;

            // Init our indentation guide color
            this.Styles[Style.IndentGuide].ForeColor = Color.LightGray;
        }

        /// <summary>
        /// This section varies for each page and is used to colourise the contents.
        /// </summary>
        private void SetSqlStyles()
        {
            // Set the line numbers
            this.Styles[Style.LineNumber].ForeColor = Color.FromArgb(unchecked((int)0xFF808080));
            this.Styles[Style.LineNumber].BackColor = Color.FromArgb(unchecked((int)0xFFE4E4E4));

            //Set the below as Green (Comments)
            this.Styles[Style.Sql.Comment].ForeColor = Color.Green;
            this.Styles[Style.Sql.CommentLine].ForeColor = Color.Green;
            this.Styles[Style.Sql.CommentLineDoc].ForeColor = Color.Green;

            //Set Numbers as Maroon
            this.Styles[Style.Sql.Number].ForeColor = Color.Maroon;
            
            //Set Keywords as Blue
            this.Styles[Style.Sql.Word].ForeColor = Color.Blue;
            
            //Set Functions as Fuchsia
            this.Styles[Style.Sql.Word2].ForeColor = Color.Fuchsia;
            
            //Set Symbolic Keywords as Gray
            this.Styles[Style.Sql.User1].ForeColor = Color.Gray;

            //Set System Objects
            this.Styles[Style.Sql.User2].ForeColor = Color.FromArgb(unchecked((int)0xFF0080C0));

            //Set Strings and Chars
            this.Styles[Style.Sql.String].ForeColor = Color.Red;
            this.Styles[Style.Sql.Character].ForeColor = Color.Red;

            //Set Operators as Black
            this.Styles[Style.Sql.Operator].ForeColor = Color.Black;
            
            // Set the SQL Keywords
            this.SetKeywords(0, "add alter as authorization backup begin bigint binary bit break browse bulk by cascade case catch check checkpoint close clustered column commit compute constraint containstable continue create current cursor cursor database date datetime datetime2 datetimeoffset dbcc deallocate decimal declare default delete deny desc disk distinct distributed double drop dump else end errlvl escape except exec execute exit external fetch file fillfactor float for foreign freetext freetexttable from full function goto grant group having hierarchyid holdlock identity identity_insert identitycol if image index insert int intersect into key kill lineno load merge money national nchar nocheck nocount nolock nonclustered ntext numeric nvarchar of off offsets on open opendatasource openquery openrowset openxml option order over percent plan precision primary print proc procedure public raiserror read readtext real reconfigure references replication restore restrict return revert revoke rollback rowcount rowguidcol rule save schema securityaudit select set setuser shutdown smalldatetime smallint smallmoney sql_variant statistics table table tablesample text textsize then time timestamp tinyint to top tran transaction trigger truncate try union unique uniqueidentifier update updatetext use user values varbinary varchar varying view waitfor when where while with writetext xml go ");
            this.SetKeywords(1, "ascii cast char charindex ceiling coalesce collate contains convert current_date current_time current_timestamp current_user floor isnull max min nullif object_id session_user substring system_user tsequal ");
            // Keyword sets 4 and 5 feed the User1 and User2 styles coloured above. Sets 0 and 1
            // feed Word and Word2.
            this.SetKeywords(4, "all and any between cross exists in inner is join left like not null or outer pivot right some unpivot ( ) * ");
            this.SetKeywords(5, "sys objects sysobjects ");

            // Mark the Indentation Guides (The little grey diotted lines)
            this.IndentationGuides = IndentView.None;
        }

        /// <summary>
        /// This section varies for each page and is used to colourise the contents.
        /// </summary>
        private void SetCsStyles()
        {
            // Configure the default style
            this.Styles[Style.Cpp.Default].ForeColor = Color.Silver;

            //Set the below as Green (Comments)
            this.Styles[Style.Sql.Comment].ForeColor = Color.FromArgb(0, 128, 0); // Green
            this.Styles[Style.Sql.CommentLine].ForeColor = Color.FromArgb(0, 128, 0); // Green
            this.Styles[Style.Cpp.CommentLineDoc].ForeColor = Color.FromArgb(128, 128, 128); // Gray

            this.Styles[Style.Cpp.Number].ForeColor = Color.Olive;
            this.Styles[Style.Cpp.Word].ForeColor = Color.Blue;
            this.Styles[Style.Cpp.Word2].ForeColor = Color.Blue;

            //Set Strings and Chars
            this.Styles[Style.Sql.String].ForeColor = Color.FromArgb(163, 21, 21);
            this.Styles[Style.Sql.Character].ForeColor = Color.FromArgb(163, 21, 21);
            this.Styles[Style.Cpp.Verbatim].ForeColor = Color.FromArgb(163, 21, 21);
            this.Styles[Style.Cpp.StringEol].BackColor = Color.Pink;

            this.Styles[Style.Cpp.Operator].ForeColor = Color.Purple;
            this.Styles[Style.Cpp.Preprocessor].ForeColor = Color.Maroon;

            // Set the lexer 
            this.Lexer = Lexer.Cpp;

            // Create a set of "keywords" for C#
            // For more keywords check: http://msdn.microsoft.com/en-us/library/k3f8145d.aspx
            this.SetKeywords(0, "abstract as base break case catch checked continue default delegate do else event explicit extern false finally fixed for foreach goto if implicit in interface internal is lock namespace new null object operator out override params private protected public readonly ref return sealed sizeof stackalloc switch this throw true try typeof unchecked unsafe using virtual while");
            
            // Set 1 feeds the Word2 style, coloured blue like set 0.
            this.SetKeywords(1, "bool byte char class const decimal double enum float int long sbyte short static string struct uint ulong ushort void");

            // Mark the Indentation Guides (The little grey diotted lines)
            this.IndentationGuides = IndentView.LookBoth;

            // Init our indentation guide color
            this.Styles[Style.IndentGuide].ForeColor = Color.LightGray;
        }
        #endregion

        #region Drag Drop Handler...

        private void scintilla_DragEnter(Object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        private void scintilla_DragOver(Object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                Scintilla s = sender as Scintilla;
                if (s != null)
                {
                    s.Focus();
                    // Moving the caret to the mouse point while dragging shows where dropped text
                    // will land. DoEvents repaints the caret during the drag loop.
                    s.SetEmptySelection(s.CharPositionFromPoint(s.PointToClient(new Point(e.X, e.Y)).X, s.PointToClient(new Point(e.X, e.Y)).Y));
                    Application.DoEvents();
                }
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        private async void scintilla_DragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                Scintilla s = sender as Scintilla;
                if (s != null)
                {
                    if (e.Data.GetDataPresent(DataFormats.Text))
                    {
                        // Text is inserted at the drop point without replacing the current
                        // selection.
                        s.InsertText(s.CharPositionFromPoint(s.PointToClient(new Point(e.X, e.Y)).X, s.PointToClient(new Point(e.X, e.Y)).Y), e.Data.GetData(DataFormats.Text).ToString());
                    }
                    else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // Confirmation is asked only when the editor already has text. Only the
                        // first dropped file is loaded, and only if it still exists.
                        if (string.IsNullOrEmpty(s.Text) || MessageBox.Show(this, "Dropping a file will replace the current contents of the editor.\nDo you want to continue?", "Load File", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                            if (files.Length > 0)
                            {
                                if (File.Exists(files[0]))
                                {
                                    try
                                    {
                                        await this.LoadDocumentAsync(files[0]);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(this, "There was an error loading the file. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Unable to insert text", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Collapsing Methods
        public void UpdateCurrentFoldLevel(FoldAction action)
        {
            // Folds every header at the caret line's level or deeper.
            UpdateFolds(action, this.Lines[this.CurrentLine].FoldLevel);
        }

        /// <summary>
        /// The default 1024 is Scintilla's base fold level, so without an argument every header in
        /// the document is toggled.
        /// </summary>
        public void UpdateFolds(FoldAction action, int foldLevelToCollapse = 1024)
        {
            // Colourise the entire doc (otherwise the folding is not accurate!)
            this.Colorize(0, this.TextLength);

            // Toggle all folds at or below the given level open or closed
            foreach (Line line in this.Lines)
            {
                // Only lines whose flags equal Header exactly are toggled.
                if (line.FoldLevelFlags == FoldLevelFlags.Header)
                {
                    if (line.FoldLevel >= foldLevelToCollapse)
                        line.FoldChildren(action);
                }
            }
        }
        #endregion

        public bool CanToggleComment
        {
            get
            {
                // Comment toggling inserts XML comment markers, so it is offered only for the XML
                // lexer.
                return this.Lexer == Lexer.Xml;
            }
        }

        public void ToggleComment()
        {
            try
            {
                // Begin an undoable block of work
                this.BeginUndoAction();

                string vStartPattern = "<!--";
                string vEndPattern = "-->";

                // The search starts three characters past the caret, so an opener that begins at
                // or before the caret is still found when the caret sits inside it. With the caret
                // at 10, a "<!--" starting at 10 ends at 13 and matches. The Math.Min keeps the
                // start index within the text.
                int vSearchStartPosition = Math.Min(this.CurrentPosition + (vStartPattern.Length - 1), this.Text.Length);
                // Going back two characters lets a closer the caret sits inside still count as
                // being ahead of the caret.
                int vSearchBackEndPosition = Math.Max(this.CurrentPosition - (vEndPattern.Length - 1), 0);
                //use caret position to look for comment indicator
                int vCommentStartIndex = this.Text.LastIndexOf(vStartPattern, vSearchStartPosition);
                int vCommentEndIndex = this.Text.LastIndexOf(vEndPattern, Math.Max(this.CurrentPosition - 1, 0));

                //use caret position to look for comment indicator
                //if no start index found, find it from caret position onwards
                int vFrontForwardCommentStartIndex = this.Text.IndexOf(vStartPattern, this.CurrentPosition);
                //if no end index found, find it from caret position onwards
                int vFrontForwardCommentEndIndex = this.Text.IndexOf(vEndPattern, vSearchBackEndPosition);

                if (vCommentStartIndex != -1) //if comment start index found, capture the direct first occurence
                {
                    // An opener behind the caret with no closer between it and the caret means the
                    // caret may be inside a comment. It is removed only if a closer lies ahead and
                    // no new opener comes before that closer.
                    if (vCommentEndIndex == -1 || vCommentEndIndex < vCommentStartIndex)
                    {// However this was listed as commented at first high index.
                     // Do some shenanigans to see if there is another, nearby higher level first comment

                        //if back forward comment end found
                        if (vFrontForwardCommentEndIndex != -1)
                        {
                            //next forward comment start location is not found or 
                            //if back forward comment end start comes before even the next comment start.
                            if (vFrontForwardCommentStartIndex == -1
                                || vFrontForwardCommentStartIndex > vFrontForwardCommentEndIndex)
                            {//then it is actual a safe higher level comment that can be removed

                                //remove it both start and end pieces.
                                this.DeleteRange(vFrontForwardCommentEndIndex, vEndPattern.Length);
                                this.DeleteRange(vCommentStartIndex, vStartPattern.Length);
                                return;
                            }
                        }
                    }

                }

                int vCommentStart, vCommentEnd;
                string vSelectedText = this.SelectedText;

                if (!string.IsNullOrEmpty(vSelectedText))
                {
                    vCommentStart = SelectionStart;
                    vCommentEnd = SelectionEnd;
                    // Insert a closing tag at the end of the selection
                    this.InsertText(vCommentEnd, vEndPattern);

                    // Insert our opening tag at the beginning
                    this.InsertText(vCommentStart, vStartPattern);
                }
                else
                {
                    string vCurrentLineText = this.Lines[this.CurrentLine].Text;

                    if (!string.IsNullOrWhiteSpace(vCurrentLineText))
                    {
                        // The comment wraps only the visible part of the line, so indentation and
                        // the line ending stay outside it. For "  <a/>\r\n", 2 leading and 2
                        // trailing whitespace characters put the opener at 2 and the closer at 6.
                        int vLeadingWhiteSpaceCount = vCurrentLineText.TakeWhile(c => char.IsWhiteSpace(c)).Count();

                        int vTrailingWhiteSpaceIndex = vCurrentLineText.Length - vCurrentLineText.Reverse().TakeWhile(c => char.IsWhiteSpace(c)).Count();

                        // Insert a closing tag after the trailing whitespace index
                        this.InsertText(this.Lines[this.CurrentLine].Position + vTrailingWhiteSpaceIndex, vEndPattern);

                        // Insert our opening tag at end of the leading whitespace index
                        this.InsertText(this.Lines[this.CurrentLine].Position + vLeadingWhiteSpaceCount, vStartPattern);

                    }
                    else
                    {
                        //comment the empty line
                        this.InsertText(this.Lines[this.CurrentLine].Position + vCurrentLineText.SubstringBefore(Environment.NewLine).Length, vEndPattern);
                        this.InsertText(this.Lines[this.CurrentLine].Position, vStartPattern);
                    }
                }
            }
            finally
            {
                // End our undoable block of work
                this.EndUndoAction();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Every character below space, including those produced by Ctrl+letter, is marked
            // handled and never reaches the base handler, so none is inserted as text.
            if (e.KeyChar < 32) //32 is the Ascii code for a space
            {
                //do nothing and handle the event as done
                e.Handled = true;
            }
            else
            {
                //carry out default base.OnKeyPress code
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// This is not an override of Control.ProcessCmdKey. The hosting form must forward its keys
        /// here and pass itself as parent for the dialogs.
        /// </summary>
        public bool ProcessCmdKey(ref Message msg, Keys keyData, Form parent)
        {
            // 0x100 is WM_KEYDOWN, so only the key-down message opens a dialog.
            if (msg.Msg == 0x100)
            {
                if (keyData == (Keys.F | Keys.Control) || keyData == (Keys.H | Keys.Control))
                {
                    // One find form is kept and reused until it is disposed. Ctrl+F and Ctrl+H
                    // both show it.
                    if (_findForm == null || _findForm.IsDisposed)
                    {
                        _findForm = new ScintillaFindForm(parent, this, QuaberiaScintilla.FindIndicator);
                    }

                    if (_findForm.Visible)
                    {
                        _findForm.Focus();
                    }
                    else
                    {
                        _findForm.Show();
                    }
                    // Returning true tells the caller the key was handled.
                    return true;
                }
                else if (keyData == (Keys.G | Keys.Control))
                {
                    // The go-to-line form is modal and disposed after each use.
                    using (var g = new ScintillaGotoForm(parent, this))
                    {
                        g.ShowDialog();
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
