// Stand-in for the Sage 200 SDK (Sage.Accounting): the purchase order members in the form the Sage 200 v8 part calls them.
using System.Linq;
using Sage.ObjectStore;

namespace Sage.Accounting.POP
{
	public partial class POPMatchInvCredGRNLine
	{
		/// <summary>The goods received line that the matching line stands for.</summary>
		public POPReceiptReturnLine POPReceiptReturnLine => PersistentObject.Fetch<POPReceiptReturnLine>(POPReceiptReturnLineID);
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class PendingPurchaseBatchEntry
	{
		/// <summary>The instrument that the posted batch entry holds, as the v8 callers take the result of posting.</summary>
		public static implicit operator Sage.Accounting.TradeLedger.TradingInstrument(PendingPurchaseBatchEntry entry)
		{
			return entry?.BatchItems.Select(i => i.TradeInstrument).FirstOrDefault();
		}
	}
}
