// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.ProjectCosting the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCProject : PCProjectItem { }

	public partial class PCProjectAnalysisCoordinator { }

	public partial class PCProjectAnalysisItem : PersistentObject { }

	public partial class PCProjectCostItem : PersistentObject { }

	public partial class PCProjectItemAdjustmentCoordinator : PersistentObject { }

}

namespace Sage.Accounting.ProjectCosting
{
	public partial class PCCostRevenueSummaryView : PersistentObject { }

	public partial class PCCostRevenueSummaryViews : PersistentObjectCollection<PCCostRevenueSummaryView> { }

	public enum PCIntegrationOptionTypeEnum { CashBookEntry, ProjectCostingSalesInvoices, ProjectCostingSalesOrders, SLLine }

	public partial class PCProjectAdjustmentItem : PersistentObject { }

	public partial class PCProjectCostAdjustment : PCProjectItemAdjustmentCoordinator { }

	public partial class PCProjectCostAdjustmentItem : PCProjectAdjustmentItem { }

	public partial class PCProjectCostAndGroupItemView : PersistentObject { }

	public partial class PCProjectCostAndGroupItemViews : PersistentObjectCollection<PCProjectCostAndGroupItemView> { }

	public partial class PCProjectCostOpeningBalance : PCProjectItemAdjustmentCoordinator { }

	public partial class PCProjectEntriesFactory
	{
		public static PCProjectEntriesFactory Factory { get; } = new PCProjectEntriesFactory();
	}

	public partial class PCProjectItem : PersistentObject { }

	public partial class PCProjectItemAdjustmentPostingStrategy : PersistentObject { }

	public partial class PCProjectNominalAnalysisCoordinator : PCProjectAnalysisCoordinator { }

	public partial class PCProjectRevenueAdjustment : PCProjectItemAdjustmentCoordinator { }

	public partial class PCProjectRevenueAdjustmentItem : PCProjectAdjustmentItem { }

	public partial class PCProjectRevenueOpeningBalance : PCProjectItemAdjustmentCoordinator { }

	public partial class PCProjectStatusView : PersistentObject { }

	public partial class PCProjectStatusViews : PersistentObjectCollection<PCProjectStatusView> { }

}

namespace Sage.Accounting.ProjectCosting
{
	public enum CostRevenueAnalysisEnum { Cost }

	public partial class PCProjectCostAdjustmentFactory
	{
		public static PCProjectCostAdjustmentFactory Factory { get; } = new PCProjectCostAdjustmentFactory();
	}

	public partial class PCProjectCostItemFactory
	{
		public static PCProjectCostItemFactory Factory { get; } = new PCProjectCostItemFactory();
	}

	public partial class PCProjectCostItemsFactory
	{
		public static PCProjectCostItemsFactory Factory { get; } = new PCProjectCostItemsFactory();
	}

	public partial class PCProjectCostOpeningBalanceFactory
	{
		public static PCProjectCostOpeningBalanceFactory Factory { get; } = new PCProjectCostOpeningBalanceFactory();
	}

	public partial class PCProjectFactory
	{
		public static PCProjectFactory Factory { get; } = new PCProjectFactory();
	}

	public partial class PCProjectNominalPaymentAnalysisCoordinatorFactory
	{
		public static PCProjectNominalPaymentAnalysisCoordinatorFactory Factory { get; } = new PCProjectNominalPaymentAnalysisCoordinatorFactory();
	}

	public partial class PCProjectNominalReceiptAnalysisCoordinatorFactory
	{
		public static PCProjectNominalReceiptAnalysisCoordinatorFactory Factory { get; } = new PCProjectNominalReceiptAnalysisCoordinatorFactory();
	}

	public partial class PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory
	{
		public static PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory Factory { get; } = new PCProjectPurchaseCreditNoteAnalysisCoordinatorFactory();
	}

	public partial class PCProjectPurchaseInvoiceAnalysisCoordinatorFactory
	{
		public static PCProjectPurchaseInvoiceAnalysisCoordinatorFactory Factory { get; } = new PCProjectPurchaseInvoiceAnalysisCoordinatorFactory();
	}

	public partial class PCProjectRevenueAdjustmentFactory
	{
		public static PCProjectRevenueAdjustmentFactory Factory { get; } = new PCProjectRevenueAdjustmentFactory();
	}

	public partial class PCProjectRevenueOpeningBalanceFactory
	{
		public static PCProjectRevenueOpeningBalanceFactory Factory { get; } = new PCProjectRevenueOpeningBalanceFactory();
	}

	public partial class PCProjectSalesCreditNoteAnalysisCoordinatorFactory
	{
		public static PCProjectSalesCreditNoteAnalysisCoordinatorFactory Factory { get; } = new PCProjectSalesCreditNoteAnalysisCoordinatorFactory();
	}

	public partial class PCProjectSalesInvoiceAnalysisCoordinatorFactory
	{
		public static PCProjectSalesInvoiceAnalysisCoordinatorFactory Factory { get; } = new PCProjectSalesInvoiceAnalysisCoordinatorFactory();
	}

	public enum ProjectEnquiryGroupingEnum { ProjectItem }

}
