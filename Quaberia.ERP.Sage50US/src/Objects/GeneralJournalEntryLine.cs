/*
 * A journal entry line type that adds nothing to its base class Line.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class GeneralJournalEntryLine : Line
    {
        public GeneralJournalEntryLine() { }
    }
}
