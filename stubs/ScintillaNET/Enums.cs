// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves:
// the enumerations the code uses, with Scintilla's own values.
using System;

namespace ScintillaNET
{
    /// <summary>How a fold is changed.</summary>
    public enum FoldAction
    {
        Contract = 0,
        Expand = 1
    }

    /// <summary>Flags kept with a line's fold level.</summary>
    [Flags]
    public enum FoldLevelFlags
    {
        None = 0,
        White = 0x1000,
        Header = 0x2000
    }

    /// <summary>When the control folds by itself.</summary>
    [Flags]
    public enum AutomaticFold
    {
        None = 0,
        Show = 1,
        Click = 2,
        Change = 4
    }

    /// <summary>How indentation guides are shown.</summary>
    public enum IndentView
    {
        None = 0,
        LookBoth = 3
    }

    /// <summary>The lexer that styles the text.</summary>
    public enum Lexer
    {
        Null = 1,
        Cpp = 3,
        Xml = 5,
        Sql = 7
    }

    /// <summary>Options of <see cref="Scintilla.SearchInTarget"/>; without flags the search ignores case.</summary>
    [Flags]
    public enum SearchFlags
    {
        None = 0
    }

    public enum MarginType
    {
        Symbol = 0
    }

    public enum IndicatorStyle
    {
        StraightBox = 8
    }

    public enum MarkerSymbol
    {
        VLine = 9,
        LCorner = 10,
        TCorner = 11,
        BoxPlus = 12,
        BoxPlusConnected = 13,
        BoxMinus = 14,
        BoxMinusConnected = 15
    }
}
