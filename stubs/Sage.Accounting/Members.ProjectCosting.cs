// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.ProjectCosting the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCCostRevenueSummaryViews
	{
		public static PCCostRevenueSummaryViews CreateNew(object analysis, object grouping) => new PCCostRevenueSummaryViews();
	}

	public partial class PCProjectEntriesFactory
	{
		public PCProjectEntries CreateNew() => new PCProjectEntries();
	}

	public partial class PCProjectItemAdjustmentCoordinator
	{
		public DateTime AdjustmentDate { get; set; }
		public string Reference { get; set; }
		public PCProjectAdjustmentItems ProjectAdjustmentItems { get; } = new PCProjectAdjustmentItems();
		public new bool Validate() { foreach (PCProjectAdjustmentItem item in ProjectAdjustmentItems) if (item.Project == null) throw new InvalidOperationException("An adjustment line has no project."); return true; }
		public void Post() { }
		public void Dispose() { }
	}

	public partial class PCProjectAdjustmentItem
	{
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public string Narrative { get => Get<string>("Narrative"); set => Set("Narrative", value); }
		public Sage.Accounting.ProjectCosting.PCProject Project { get => GetRef<Sage.Accounting.ProjectCosting.PCProject>("ProjectID"); set => SetRef("ProjectID", value); }
		public Sage.Accounting.ProjectCosting.PCProjectCostItem ProjectCostItem { get => GetRef<Sage.Accounting.ProjectCosting.PCProjectCostItem>("PCProjectCostItemID"); set => SetRef("PCProjectCostItemID", value); }
		public decimal GoodsValue { get => Get<decimal>("GoodsValue"); set => Set("GoodsValue", value); }
	}

	public partial class PCProjectAnalysisCoordinator
	{
		public void Dispose() { }
		public PCProjectAnalysisItem AddNewProjectAnalysisItem() { PCProjectAnalysisItem item = new PCProjectAnalysisItem(); Items.Add(item); return item; }
		public List<PCProjectAnalysisItem> Items { get; } = new List<PCProjectAnalysisItem>();
	}

	public partial class PCProjectNominalAnalysisCoordinator
	{
		public void AddNominalSettlementJournalInstrumentItem(object arg0) { }
		public void Dispose() { }
	}

	public partial class PCProjectAnalysisItem
	{
		public Sage.Accounting.ProjectCosting.PCProject Project { get => GetRef<Sage.Accounting.ProjectCosting.PCProject>("ProjectID"); set => SetRef("ProjectID", value); }
		public Sage.Accounting.ProjectCosting.PCProjectCostItem ProjectCostItem { get => GetRef<Sage.Accounting.ProjectCosting.PCProjectCostItem>("PCProjectCostItemID"); set => SetRef("PCProjectCostItemID", value); }
		public Sage.Accounting.NominalLedger.NominalSpecification NominalSpecification { get => GetRef<Sage.Accounting.NominalLedger.NominalSpecification>(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.NominalLedger.NominalSpecification)) + "ID", value); }
		public Sage.Accounting.TaxModule.TaxCode TaxCode { get => GetRef<Sage.Accounting.TaxModule.TaxCode>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public decimal Quantity { get => Get<decimal>("Quantity"); set => Set("Quantity", value); }
		public decimal GoodsValue { get => Get<decimal>("GoodsValue"); set => Set("GoodsValue", value); }
		public string Narrative { get => Get<string>("Narrative"); set => Set("Narrative", value); }
		public string TransactionAnalysisCode { get => Get<string>("TransactionAnalysisCode"); set => Set("TransactionAnalysisCode", value); }
	}

	public partial class PCProjectStatusViews
	{
	}

	public partial class PCProject
	{
		public Sage.Accounting.Common.ArchiveStatusEnum ArchiveStatus { get => Get<Sage.Accounting.Common.ArchiveStatusEnum>("ArchiveStatus"); set => Set("ArchiveStatus", value); }
	}

	public partial class PCProjectCostAndGroupItemView
	{
		public Sage.Accounting.ProjectCosting.PCProjectCostItem ProjectItem { get => GetRef<Sage.Accounting.ProjectCosting.PCProjectCostItem>("ProjectItemID"); set => SetRef("ProjectItemID", value); }
	}

}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectCostItem
	{
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
	}

}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectFactory
	{
		public Sage.Accounting.ProjectCosting.PCProject Fetch(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.ProjectCosting.PCProject>(arg0); }
	}

	public partial class PCProjectCostItemFactory
	{
		public Sage.Accounting.ProjectCosting.PCProjectCostItem Fetch(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.ProjectCosting.PCProjectCostItem>(arg0); }
	}

	public partial class PCProjectCostAdjustmentFactory
	{
		public Sage.Accounting.ProjectCosting.PCProjectCostAdjustment CreateNew() { return new Sage.Accounting.ProjectCosting.PCProjectCostAdjustment(); }
	}

	public partial class PCProjectRevenueAdjustmentFactory
	{
		public Sage.Accounting.ProjectCosting.PCProjectRevenueAdjustment CreateNew() { return new Sage.Accounting.ProjectCosting.PCProjectRevenueAdjustment(); }
	}

	public partial class PCProjectCostOpeningBalanceFactory
	{
		public Sage.Accounting.ProjectCosting.PCProjectCostOpeningBalance CreateNew() { return new Sage.Accounting.ProjectCosting.PCProjectCostOpeningBalance(); }
	}

	public partial class PCProjectRevenueOpeningBalanceFactory
	{
		public Sage.Accounting.ProjectCosting.PCProjectRevenueOpeningBalance CreateNew() { return new Sage.Accounting.ProjectCosting.PCProjectRevenueOpeningBalance(); }
	}

	public partial class PCProjectCostItemsFactory
	{
		public PCProjectCostItems CreateNew() => new PCProjectCostItems();
	}

	public partial class PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory
	{
		public PCProjectAnalysisCoordinator CreateNew(object instrument) => new PCProjectAnalysisCoordinator { Instrument = instrument };
	}

	public partial class PCProjectPurchaseInvoiceAnalysisCoordinatorFactory
	{
		public PCProjectAnalysisCoordinator CreateNew(object instrument) => new PCProjectAnalysisCoordinator { Instrument = instrument };
	}

	public partial class PCProjectSalesCreditNoteAnalysisCoordinatorFactory
	{
		public PCProjectAnalysisCoordinator CreateNew(object instrument) => new PCProjectAnalysisCoordinator { Instrument = instrument };
	}

	public partial class PCProjectSalesInvoiceAnalysisCoordinatorFactory
	{
		public PCProjectAnalysisCoordinator CreateNew(object instrument) => new PCProjectAnalysisCoordinator { Instrument = instrument };
	}

	public partial class PCProjectNominalReceiptAnalysisCoordinatorFactory
	{
		public PCProjectNominalAnalysisCoordinator CreateNew(object instrument) => new PCProjectNominalAnalysisCoordinator { Instrument = instrument };
	}

	public partial class PCProjectNominalPaymentAnalysisCoordinatorFactory
	{
		public PCProjectNominalAnalysisCoordinator CreateNew(object instrument) => new PCProjectNominalAnalysisCoordinator { Instrument = instrument };
	}

}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectFactory
	{
	}

	public partial class PCProjectCostItemFactory
	{
	}

	public partial class PCProjectCostAdjustmentFactory
	{
	}

	public partial class PCProjectRevenueAdjustmentFactory
	{
	}

	public partial class PCProjectCostOpeningBalanceFactory
	{
	}

	public partial class PCProjectRevenueOpeningBalanceFactory
	{
	}

	public partial class PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectPurchaseInvoiceAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectSalesCreditNoteAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectSalesInvoiceAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectNominalReceiptAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectNominalPaymentAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectCostItemsFactory
	{
	}

}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProjectFactory
	{
	}

	public partial class PCProjectCostItemFactory
	{
	}

	public partial class PCProjectCostAdjustmentFactory
	{
	}

	public partial class PCProjectRevenueAdjustmentFactory
	{
	}

	public partial class PCProjectCostOpeningBalanceFactory
	{
	}

	public partial class PCProjectRevenueOpeningBalanceFactory
	{
	}

	public partial class PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectPurchaseInvoiceAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectSalesCreditNoteAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectSalesInvoiceAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectNominalReceiptAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectNominalPaymentAnalysisCoordinatorFactory
	{
	}

	public partial class PCProjectCostItemsFactory
	{
	}

}
