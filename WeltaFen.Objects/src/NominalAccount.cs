namespace WeltaFen.Objects
{
	/// <summary>
	/// The NominalAccount object is used to create and update Nominal
	/// Account records on the target system.
	/// </summary>
	[System.Serializable]
	public class NominalAccount : BaseObject
	{
		/// <summary>
		/// A name of the Nominal Account.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// A number for the nominal account.
		/// </summary>
		public string Number { get; set; }

		/// <summary>
		/// Gets or sets the cost centre to post against.
		/// </summary>
		/// <value>The cost centre.</value>
		public string CostCentre { get; set; }

		/// <summary>
		/// Gets or sets the department to post against.
		/// </summary>
		/// <value>The department.</value>
		public string Department { get; set; }

		/// <summary>
		/// The type of the nominal account (USER for example, for
		/// a custom account in Sage 200).
		/// </summary>
		public string AccountType { get; set; }

		/// <summary>
		/// The balance of the nominal account or account field.
		/// </summary>
		public decimal? Balance { get; set; }

		/// <summary>
		/// The number of periods to keep transactions on the account after
		/// they have been reconciled.
		/// </summary>
		public int? PeriodsToKeepTransactions { get; set; }

		/// <summary>
		/// If true, allows the Nominal Code to be used to post journals on the target system.
		/// </summary>
		public bool? AllowJournalPostings { get; set; }
	}
}
