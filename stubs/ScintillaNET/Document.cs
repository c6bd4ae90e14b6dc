// Stand-in for ScintillaNET (the Scintilla code-editor control), which no registry serves:
// a document built off the UI thread by a loader, then handed to the control.
using System.Text;

namespace ScintillaNET
{
    /// <summary>
    /// The text of one document, counted by its owners (the loader that made it and each control
    /// showing it); it is freed when the last owner releases it.
    /// </summary>
    public sealed class Document
    {
        /// <summary>No document: assigning it gives the control a new, empty text.</summary>
        public static readonly Document Empty = new Document(null);

        internal string Text;
        internal int References;

        internal Document(string text)
        {
            Text = text;
            References = text == null ? 0 : 1;
        }

        internal void Release()
        {
            if (--References <= 0)
            {
                Text = null;
            }
        }
    }

    /// <summary>Collects text in chunks, then turns it into a <see cref="Document"/>.</summary>
    public interface ILoader
    {
        bool AddData(char[] data, int length);

        Document ConvertToDocument();

        int Release();
    }

    internal class Loader : ILoader
    {
        private StringBuilder _text;

        public Loader(int length)
        {
            _text = new StringBuilder(length);
        }

        public bool AddData(char[] data, int length)
        {
            if (_text == null)
            {
                return false;
            }
            _text.Append(data, 0, length);
            return true;
        }

        public Document ConvertToDocument()
        {
            // The document takes over the text; the loader is spent.
            var document = new Document(_text.ToString());
            _text = null;
            return document;
        }

        public int Release()
        {
            _text = null;
            return 0;
        }
    }
}
