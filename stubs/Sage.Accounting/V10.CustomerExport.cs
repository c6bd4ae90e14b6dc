// Stand-in for the Sage 200 SDK (Sage.Accounting): the child records of a customer that the v10 customer
// export reads (memos, delivery addresses, period and year turnover values, document settings), each the
// rows of its table holding the customer's key, written from its callers over the company store.
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentCustomer
	{
		// One collection of each kind for the record, so a query or filter set on it stays for its finds.
		[NonSerialized]
		private Sage.Accounting.Details.SLCustomerContacts _slCustomerContacts;
		[NonSerialized]
		private PersistentCustDeliveryAddresss _custDeliveryAddresss;
	}

	[Serializable]
	[PersistentObject("SLAccountMemo")]
	public partial class PersistentSLAccountMemo : PersistentObject
	{
		public string MemoText { get => Get<string>("MemoText"); set => Set("MemoText", value); }
	}

	[Serializable]
	public partial class PersistentSLAccountMemos : PersistentObjectCollection<PersistentSLAccountMemo> { }

	[Serializable]
	public partial class PersistentCustDeliveryAddresss : PersistentObjectCollection<PersistentCustDeliveryAddress> { }

	[Serializable]
	public partial class PersistentSLCustomerPeriodValues : PersistentObjectCollection<PersistentSLCustomerPeriodValue> { }

	[Serializable]
	public partial class PersistentSLCustomerYearValues : PersistentObjectCollection<PersistentSLCustomerYearValue> { }

	public partial class PersistentSLCustomerDocument
	{
		public PersistentSYSDocTransmissionMethod SYSDocTransmissionMethod => GetRef<PersistentSYSDocTransmissionMethod>("SYSDocTransmissionMethodID");
	}

	/// <summary>How a document is sent ("Post", "E-mail").</summary>
	[Serializable]
	[PersistentObject("SYSDocTransmissionMethod")]
	public partial class PersistentSYSDocTransmissionMethod : PersistentObject
	{
		public string Name { get => Get<string>("Name"); set => Set("Name", value); }
	}
}

namespace Sage.Accounting.Details
{
	/// <summary>An account's default tax code: a row of the tax codes.</summary>
	[PersistentObject("TaxCode")]
	public partial class DefaultSYSTaxRate { }
}
