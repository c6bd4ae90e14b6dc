/*
 * Holds a general journal entry: a reversing flag and a list of plain lines, which the constructor
 * creates empty.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class GeneralJournalEntry : BaseTransaction {
		// Properties
		public bool? IsReversingTransaction { get; set; } 
		public BaseObjectList<GeneralJournalEntryLine> GeneralJournalEntryLines { get; set; } 

		public GeneralJournalEntry() : base() {
			/* GeneralJournalEntryLines */ GeneralJournalEntryLines = new BaseObjectList<GeneralJournalEntryLine>();
		} 

		// Members
		public override bool HasErrors {
			get {
				// Short-circuits, so the lines are checked only when the base reports no errors. A
				// null list counts as free of errors.
				return base.HasErrors || (GeneralJournalEntryLines != null && GeneralJournalEntryLines.HasErrors());
			}
		}

		public override int GetHashCode() {
			// A null IsReversingTransaction hashes as 0, the same as false.
			return base.GetHashCode() + (IsReversingTransaction == null ? 0 : ((bool)IsReversingTransaction).GetHashCode()) + (GeneralJournalEntryLines == null ? 0 : GeneralJournalEntryLines.GetHashCode());
		} // GetHashCode

	} // GeneralJournalEntry
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
