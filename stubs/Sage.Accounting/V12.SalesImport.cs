// Stand-in for the Sage 200 SDK (Sage.Accounting): the sales order member that the v12 sales order update calls,
// beyond those of the other Sage 200 parts (the flag it sets before posting an order to print its invoice).
using System;
using Sage.ObjectStore;

namespace Sage.Accounting.Details
{
	public partial class PrintAdditionalChargeInvoiceCreditEnum
	{
		public string pacicYes { get => Get<string>("pacicYes"); set => Set("pacicYes", value); }
	}
}
