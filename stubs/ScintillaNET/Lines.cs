// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves:
// the lines of the control's text, with fold levels worked out from indentation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ScintillaNET
{
    /// <summary>The lines of the text as it was when the collection was read.</summary>
    public class LineCollection : IEnumerable<Line>
    {
        private readonly Scintilla _scintilla;

        internal LineCollection(Scintilla scintilla)
        {
            _scintilla = scintilla;
        }

        /// <summary>Line breaks plus one: an empty text has one line.</summary>
        public int Count => _scintilla.TextLines.Starts.Length;

        public Line this[int index] => new Line(_scintilla, _scintilla.TextLines, index);

        public Line FromPosition(int position)
        {
            TextLines lines = _scintilla.TextLines;
            return new Line(_scintilla, lines, lines.LineFromPosition(position));
        }

        public IEnumerator<Line> GetEnumerator()
        {
            // One reading of the text serves the whole walk.
            TextLines lines = _scintilla.TextLines;
            for (int i = 0; i < lines.Starts.Length; i++)
            {
                yield return new Line(_scintilla, lines, i);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>One line; its text includes the line break.</summary>
    public class Line
    {
        private readonly Scintilla _scintilla;
        private readonly TextLines _lines;

        internal Line(Scintilla scintilla, TextLines lines, int index)
        {
            _scintilla = scintilla;
            _lines = lines;
            Index = index;
        }

        public int Index { get; }

        public int Position => _lines.Starts[Index];

        public string Text => _lines.Text.Substring(Position, _lines.EndOf(Index) - Position);

        /// <summary>1024 plus the indentation in columns (a tab reaches the next multiple of 4).</summary>
        public int FoldLevel => _lines.Level(Index) & 0xFFF;

        /// <summary>Header when the next non-blank line is indented deeper; White for blank lines.</summary>
        public FoldLevelFlags FoldLevelFlags => (FoldLevelFlags)(_lines.Level(Index) & 0xF000);

        public void FoldLine(FoldAction action)
        {
            _scintilla.SetFold(Index, action);
        }

        /// <summary>Folds this line and every header line inside it.</summary>
        public void FoldChildren(FoldAction action)
        {
            int last = _lines.LastChild(Index);
            for (int i = Index; i <= last; i++)
            {
                if (i == Index || (_lines.Level(i) & (int)FoldLevelFlags.Header) != 0)
                {
                    _scintilla.SetFold(i, action);
                }
            }
        }
    }

    /// <summary>A text split into lines at "\r\n", "\n" or "\r".</summary>
    internal sealed class TextLines
    {
        public readonly string Text;
        public readonly int[] Starts;
        private int[] _levels;

        public TextLines(string text)
        {
            Text = text;
            var starts = new List<int> { 0 };
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                }
                if (text[i] == '\r' || text[i] == '\n')
                {
                    starts.Add(i + 1);
                }
            }
            Starts = starts.ToArray();
        }

        public int EndOf(int line) => line + 1 < Starts.Length ? Starts[line + 1] : Text.Length;

        public int LineFromPosition(int position)
        {
            int index = Array.BinarySearch(Starts, Math.Max(0, Math.Min(position, Text.Length)));
            return index >= 0 ? index : ~index - 1;
        }

        public int LastChild(int line)
        {
            int level = Level(line) & 0xFFF;
            int next = line + 1;
            while (next < Starts.Length && ((Level(next) & (int)FoldLevelFlags.White) != 0 || (Level(next) & 0xFFF) > level))
            {
                next++;
            }
            return next - 1;
        }

        public int Level(int line)
        {
            if (_levels == null)
            {
                var levels = new int[Starts.Length];
                int nextIndent = 0;
                // Walked from the bottom, so each line knows the indentation of the next
                // non-blank line.
                for (int i = Starts.Length - 1; i >= 0; i--)
                {
                    int indent = Indent(i);
                    if (indent < 0)
                    {
                        levels[i] = (1024 + nextIndent) | (int)FoldLevelFlags.White;
                    }
                    else
                    {
                        levels[i] = (1024 + indent) | (nextIndent > indent ? (int)FoldLevelFlags.Header : 0);
                        nextIndent = indent;
                    }
                }
                _levels = levels;
            }
            return _levels[line];
        }

        /// <summary>The indentation in columns, or -1 for a blank line.</summary>
        private int Indent(int line)
        {
            int column = 0;
            for (int i = Starts[line]; i < EndOf(line); i++)
            {
                char c = Text[i];
                if (c == ' ')
                {
                    column++;
                }
                else if (c == '\t')
                {
                    column += 4 - column % 4;
                }
                else
                {
                    return c == '\r' || c == '\n' ? -1 : Math.Min(column, 0xBFF);
                }
            }
            return -1;
        }
    }
}
