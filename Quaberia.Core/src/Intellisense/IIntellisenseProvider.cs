/*
 * Contract that sets up a ScintillaNET editor and shows intellisense in it.
 */
using ScintillaNET;

namespace Quaberia.Core.Intellisense
{
    public interface IIntellisenseProvider
    {
        void Initialise(Scintilla scintilla);
        void ShowIntellisence(Scintilla scintilla);
    }
}
