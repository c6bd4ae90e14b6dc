/*
 * A general journal entry transaction with a reversing flag and a list of entry lines. Its error
 * check and hash extend the base transaction with those lines.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class GeneralJournalEntry : BaseTransaction
    {
        public bool? IsReversingTransaction { get; set; }

        public BaseObjectList<GeneralJournalEntryLine> GeneralJournalEntryLines { get; set; }

        public GeneralJournalEntry()
        {
            this.GeneralJournalEntryLines = new BaseObjectList<GeneralJournalEntryLine>();
        }

        /// <summary>
        /// True when the header, the ship-to address or any entry line has import messages.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors ||
                    (this.GeneralJournalEntryLines != null && (this.GeneralJournalEntryLines.HasErrors()));
            }
        }

        /// <summary>
        /// A null reversing flag hashes like false, and a null line list adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                   (this.IsReversingTransaction ?? false).GetHashCode() +
                   (this.GeneralJournalEntryLines != null ? this.GeneralJournalEntryLines.GetHashCode() : 0);
        }
    }
}
