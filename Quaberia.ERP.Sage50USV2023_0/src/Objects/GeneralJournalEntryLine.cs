/*
 * A journal entry line with exactly the fields and hash of Line.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class GeneralJournalEntryLine : Line {
	} // GeneralJournalEntryLine
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
