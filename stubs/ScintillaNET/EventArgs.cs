// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves:
// the event data the control hands to its overrides.
using System;

namespace ScintillaNET
{
    /// <summary>A character the user typed, after it was inserted.</summary>
    public class CharAddedEventArgs : EventArgs
    {
        public int Char { get; }

        public CharAddedEventArgs(int ch)
        {
            Char = ch;
        }
    }

    /// <summary>Text about to be inserted; a handler may change <see cref="Text"/>.</summary>
    public class InsertCheckEventArgs : EventArgs
    {
        public int Position { get; }

        public string Text { get; set; }

        public InsertCheckEventArgs(int position, string text)
        {
            Position = position;
            Text = text;
        }
    }
}
