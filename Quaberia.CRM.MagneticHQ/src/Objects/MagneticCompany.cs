/*
 * Holds a Magnetic HQ company record as a flat set of read/write properties with no logic of its
 * own. User.Company refers to this type, so a company appears inside each user that has one. If an
 * instance is passed through MagneticHQDataHelper, its names become camelCase keys such as
 * totalSmsesSent, and string properties left null are omitted.
 */
using System;

namespace Quaberia.CRM.MagneticHQ.Objects
{
	/// <summary>
	/// Marked [Serializable] for runtime serialization. The class has only auto-properties, so
	/// every value is carried as is.
	/// </summary>
	[Serializable]
	public class MagneticCompany
	{
		/// <summary>
		/// Id and Version are value types, so a record that never sets them reads 0 rather than
		/// null, and MagneticHQDataHelper still writes them.
		/// </summary>
		public long Id { get; set; }
		public long Version { get; set; }
		public string Name { get; set; }
		public string ContactPerson { get; set; }
		public string ContactNumber { get; set; }
		public string EmailAddress { get; set; }
		public string PhysicalAddress { get; set; }
		public string PostalAddress { get; set; }
		public string Website { get; set; }
		public string MailDomain { get; set; }
		public string Desscription { get; set; }
		public string DefaultSkin { get; set; }
		public string GroupingName { get; set; }
		public int TotalSmsesSent { get; set; }
		public int TotalEmailsSent { get; set; }
		/// <summary>
		/// CreatedDate is stored as a long number, not a DateTime, so any conversion to a date is
		/// left to the caller. CloseDate works the same way.
		/// </summary>
		public long CreatedDate { get; set; }
		/// <summary>
		/// Bool properties default to false, so a flag that was never set cannot be told apart from
		/// an explicit false.
		/// </summary>
		public bool Active { get; set; }
		public bool ReceiveEmailNotifications { get; set; }
		public bool Hr { get; set; }
		public string GroupingCodePrefix { get; set; }
		public string AccountsPrefix { get; set; }
		public string NotificationsActive { get; set; }
		public string NotifyMethod { get; set; }
		public int RetentionPeriod { get; set; }
		public string SignatureRecognition { get; set; }
		public bool Accounts { get; set; }
		public bool Ical { get; set; }
		public string PricingPackage { get; set; }
		public long CloseDate { get; set; }
		public bool OnlyApprovedCompaniesInAccounts { get; set; }
		/// <summary>
		/// Rates, TaxPercentage and BudgetWarningLevel use decimal, which keeps base-ten values
		/// exact; for example, 0.1 plus 0.2 is exactly 0.3.
		/// </summary>
		public decimal UserRate {get; set;}
		public decimal FreelancerRate {get; set; }
		public decimal FixedRate {get; set; }
		public int MaxMonthlyActiveUsers {get; set;}
		public string MaxMonthlyActiveUserList { get; set; }
		public int MaxMonthlyActiveFreelancers {get; set;}
		public string MaxMonthlyActiveFreelancerList { get; set; }
		public string GroupingCode { get; set; }
		public bool TaxFree {get; set; }
		public string Country {get; set;}
		public bool TaskItemTypeRequired {get; set; }
		public bool BlockAccessTimesheetsNotFilled { get; set; }
		public bool RecurringTasksEnabled { get; set; }
		public string PaymentTerms { get; set; }
		public bool NoCostEstimateSendingDraft { get; set; }
		public decimal TaxPercentage { get; set; }
		public string OpportunitiesBillable { get; set; }
		public string AccountsFooterText { get; set; }
		public bool GroupAccountLineItems { get; set; }
		public string AccountIntegrationType { get; set; }
		public string CostEstimatesIntegrationType { get; set; }
		public string PurchaseOrdersIntegrationType { get; set; }
		public string RevenueIntegrationType { get; set; }
		public string BaseCurrency { get; set; }
		public bool OnlyCreateAccountsOffCostEstimate { get; set; }
		public decimal BudgetWarningLevel { get; set; }
	}
}
