// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves:
// the styles, margins, markers and indicators, kept as plain values in simple collections.
using System.Collections.Generic;
using System.Drawing;

namespace ScintillaNET
{
    /// <summary>Numbered settings, each made on first use.</summary>
    public class ItemCollection<T> where T : new()
    {
        private readonly Dictionary<int, T> _items = new Dictionary<int, T>();

        public T this[int index]
        {
            get
            {
                if (!_items.TryGetValue(index, out T item))
                {
                    _items[index] = item = new T();
                }
                return item;
            }
        }

        internal IEnumerable<T> Created => _items.Values;
    }

    /// <summary>How text in one style is drawn. The default style sets the control's font and colours.</summary>
    public class Style
    {
        public const int Default = 32;
        public const int LineNumber = 33;
        public const int IndentGuide = 37;

        public static class Xml
        {
            public const int Default = 0;
            public const int Tag = 1;
            public const int TagUnknown = 2;
            public const int Attribute = 3;
            public const int AttributeUnknown = 4;
            public const int Number = 5;
            public const int DoubleString = 6;
            public const int SingleString = 7;
            public const int Comment = 9;
            public const int TagEnd = 11;
            public const int XmlStart = 12;
            public const int XmlEnd = 13;
            public const int CData = 17;
        }

        public static class Sql
        {
            public const int Comment = 1;
            public const int CommentLine = 2;
            public const int Number = 4;
            public const int Word = 5;
            public const int String = 6;
            public const int Character = 7;
            public const int Operator = 10;
            public const int CommentLineDoc = 15;
            public const int Word2 = 16;
            public const int User1 = 19;
            public const int User2 = 20;
        }

        public static class Cpp
        {
            public const int Default = 0;
            public const int Number = 4;
            public const int Word = 5;
            public const int Preprocessor = 9;
            public const int Operator = 10;
            public const int StringEol = 12;
            public const int Verbatim = 13;
            public const int CommentLineDoc = 15;
            public const int Word2 = 16;
        }

        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public string Font { get; set; } = "Verdana";
        public int Size { get; set; } = 8;
        public bool Bold { get; set; }

        internal void CopyFrom(Style style)
        {
            ForeColor = style.ForeColor;
            BackColor = style.BackColor;
            Font = style.Font;
            Size = style.Size;
            Bold = style.Bold;
        }

        internal Font CreateFont() => new Font(Font, Size, Bold ? FontStyle.Bold : FontStyle.Regular);
    }

    public class Margin
    {
        public int Width { get; set; }
        public MarginType Type { get; set; }
        public uint Mask { get; set; }
        public bool Sensitive { get; set; }
    }

    public class Marker
    {
        public const int FolderEnd = 25;
        public const int FolderOpenMid = 26;
        public const int FolderMidTail = 27;
        public const int FolderTail = 28;
        public const int FolderSub = 29;
        public const int Folder = 30;
        public const int FolderOpen = 31;

        internal Color ForeColor = Color.Black;
        internal Color BackColor = Color.White;

        public MarkerSymbol Symbol { get; set; }

        public void SetForeColor(Color color)
        {
            ForeColor = color;
        }

        public void SetBackColor(Color color)
        {
            BackColor = color;
        }
    }

    /// <summary>A mark laid over ranges of text, such as the matches of a search.</summary>
    public class Indicator
    {
        public IndicatorStyle Style { get; set; }
        public bool Under { get; set; }
        public Color ForeColor { get; set; }
        public int OutlineAlpha { get; set; }
        public int Alpha { get; set; }

        /// <summary>The filled ranges as start and end positions, in order, never overlapping.</summary>
        internal readonly List<int[]> Ranges = new List<int[]>();

        internal void Fill(int start, int end)
        {
            Clear(start, end);
            int i = 0;
            while (i < Ranges.Count && Ranges[i][0] < start)
            {
                i++;
            }
            Ranges.Insert(i, new[] { start, end });
        }

        internal void Clear(int start, int end)
        {
            for (int i = Ranges.Count - 1; i >= 0; i--)
            {
                int[] range = Ranges[i];
                if (range[1] <= start || range[0] >= end)
                {
                    continue;
                }
                Ranges.RemoveAt(i);
                if (range[1] > end)
                {
                    Ranges.Insert(i, new[] { end, range[1] });
                }
                if (range[0] < start)
                {
                    Ranges.Insert(i, new[] { range[0], start });
                }
            }
        }
    }
}
