/*
 * Holds a Magnetic HQ user record as plain read/write properties, with two nested objects: Role,
 * which is a UserRole, and Company, which is a MagneticCompany. Serializing a user therefore also
 * writes its role and its full company record. Value-type properties default to 0 or false when
 * unset, and string properties default to null.
 */
using System;

namespace Quaberia.CRM.MagneticHQ.Objects
{
	[Serializable]
	public class User
	{
		public long Id { get; set; }
		public long Version { get; set; }
		public string Title { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string FullName { get; set; }
		public string Email { get; set; }
		public string ContactNumber { get; set; }
		public string Description { get; set; }
		public UserRole Role { get; set; }
		public string UserName { get; set; }
		public string RoleType { get; set; }
		public bool UserManager { get; set; }
		public string Skin { get; set; }
		public bool Accounts { get; set; }
		public string Grouping { get; set; }
		/// <summary>
		/// Like the company dates, these are long numbers, not DateTime values.
		/// </summary>
		public long CreatedDate { get; set; }
		public long LastAccessedDate { get; set; }
		public MagneticCompany Company { get; set; }
		public int LoginAttempts { get; set; }
		public bool TimeTrackingUser { get; set; }
		public long NoWorkDone { get; set; }
		public int PageSize { get; set; }
		public string Status { get; set; }
		public bool AccountsAdministrator { get; set; }
		public bool AddGroupings { get; set; }
		public string NotifyMethod { get; set; }
		public bool HrManager { get; set; }
		public string TimeZone { get; set; }
		public bool ReceiveDailyNotification { get; set; }
		public bool ReceiveRealtimeNotifications { get; set; }
		public bool HideDetails { get; set; }
		public string TaskView { get; set; }
		public string GroupingSignedView { get; set; }
		public string GroupingUnsignedView { get; set; }
		public string Type { get; set; }
		public string RewardStatus { get; set; }
		/// <summary>
		/// The leave balances are double, so sums can pick up binary rounding; for example, 0.1
		/// plus 0.2 gives 0.30000000000000004. The capacity and cost fields below are decimal and
		/// do not.
		/// </summary>
		public double AnnualLeave { get; set; }
		public double SickLeave { get; set; }
		public double CompassionateLeave { get; set; }
		public double OtherLeave { get; set; }
		public bool ReceiveHrEmails { get; set; }
		public decimal HourCapacityPerDay { get; set; }
		public decimal EmployeeCost { get; set; }
		public string CostEstimatePermission { get; set; }
		public string PurchaseOrderPermission { get; set; }
		public string TaxInvoicePermission { get; set; }
		public string SupplierInvoicePermission { get; set; }
		public string ExpensePermission { get; set; }
		public bool Active { get; set; }
		public string FirstLastInitial { get; set; }

		/// <summary>
		/// Carries only an id, a version and a name. It is nested inside User, so outside code
		/// refers to it as User.UserRole.
		/// </summary>
		public class UserRole
		{
			public long Id { get; set; }
			public long Version { get; set; }
			public string Name { get; set; }
		}
	}
}
