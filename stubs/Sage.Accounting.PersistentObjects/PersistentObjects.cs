// Stand-in for the Sage 200 SDK (Sage.Accounting.PersistentObjects): the record classes that an SDK
// export looks up by the table a query's extra column names ("[SOPOrderReturnLine].[LineTypeID]"); the
// column is read through the record's property marked with MetaDataField.
using System;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	/// <summary>The sales orders and returns (rows of SOPOrderReturn).</summary>
	[Serializable]
	public partial class PersistentSOPOrderReturns : PersistentObjectCollection<PersistentSOPOrderReturn> { }

	/// <summary>A row of SOPOrderReturn, a sales order or return.</summary>
	[PersistentObject("SOPOrderReturn")]
	public class SOPOrderReturnRecord : PersistentSOPOrderReturn { }

	/// <summary>A row of SOPOrderReturnLine, a line of a sales order or return.</summary>
	[PersistentObject("SOPOrderReturnLine")]
	public class SOPOrderReturnLineRecord : PersistentSOPOrderReturnLine { }
}
