// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.NominalLedger the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.NominalLedger
{
	public partial class NominalCode : Sage.Accounting.PersistentNominalCode { }

	public partial class NominalSpecification : PersistentObject { }

}

namespace Sage.Accounting.NominalLedger
{
	public partial class ControlNominalCode : PersistentObject { }

	public enum ControlNominalCodeTypeEnum { PurchaseControlAccount, SalesControlAccount }

	public partial class ControlNominalCodes : PersistentObjectCollection<ControlNominalCode> { }

	public partial class NominalAnalysisItem : PersistentObject { }

	public partial class NominalCodes : PersistentObjectCollection<NominalCode> { }

	public partial class NominalInstrument : Sage.Accounting.TradeLedger.Instrument { }

	public partial class NominalJournalInstrumentItem : PersistentObject { }

	public partial class NominalManualJournalInstrument : NominalInstrument { }

	public partial class NominalSettlementJournalInstrumentItem : PersistentObject { }

}

namespace Sage.Accounting.NominalLedger
{
	public partial class ControlNominalCodesFactory
	{
		public static ControlNominalCodesFactory Factory { get; } = new ControlNominalCodesFactory();
	}

	public partial class NominalCodeFactory
	{
		public static NominalCodeFactory Factory { get; } = new NominalCodeFactory();
	}

	public partial class NominalCodesFactory
	{
		public static NominalCodesFactory Factory { get; } = new NominalCodesFactory();
	}

	public partial class NominalModuleFactory
	{
		public static NominalModuleFactory Factory { get; } = new NominalModuleFactory();
	}

}
