/*
 * Builds the parameters for the unposted inventory query. The constructor sets the API method and
 * defaults of "0", Validation reports a bad lag or a missing owner level as text, and GetParamList
 * turns the settings into a thru date and an owner level joined by '|'.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[Serializable]
	public class GetInventory : VelriRenQuery
	{
		#region Variables
		/// <summary>
		/// Starts empty, but the constructor replaces it with "0".
		/// </summary>
		private string _ownerLevel = String.Empty;
		private string _thruDateLag = String.Empty; 
		#endregion
		
		#region Parameters

		[Category("VelriRen GetInventory Settings")]
		[Description("The owner level.")]
		public string OwnerLevel { get { return _ownerLevel; } set { _ownerLevel = value; } }
		
		[Category("VelriRen GetInventory Settings")]
		[Description("The number of days between today and the thru date.")]
		public string ThruDateLag { get { return _thruDateLag; } set { _thruDateLag = value; } } 
		#endregion
		
		#region Constructor
		[Category("VelriRen GetInvoices Settings")]
		[Description("Returns a list of unposted (unbatched) purchase orders and inventory adjustments currently in the system.  This list can be filtered by OwnerLevel (location) and ThruDate.  The inventory module must be activated and the user must have Inquire Level security access to retrieve this information.")]
		public GetInventory()
		{
			Name = "Download Inventory";
			// The lag defaults to "0", meaning a thru date of now.
			ThruDateLag = "0";
			// A default of "0" passes the required-field check in Validation.
			OwnerLevel = "0";
			Method = "GetUnpostedInventory";
		}
		#endregion
		
		#region Overrides
		/// <summary>
		/// A lag that is not an integer makes Convert.ToInt32 throw a FormatException, while
		/// Validation reports such a lag as a message instead.
		/// </summary>
		public override string GetParamList()
		{
			// The thru date is now minus the lag in days, formatted as "yyyy-MM-dd HH:mm:ss".
			return "&paramList=ThruDate_" + DateTime.Now.AddDays(-Convert.ToInt32(_thruDateLag)).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "|OwnerLevel_" + OwnerLevel;
		}

		/// <summary>
		/// Returns an empty string when both checks pass, otherwise one message per failed check.
		/// </summary>
		public override string Validation()
		{
			string validations = String.Empty;
			System.Text.StringBuilder flags = new System.Text.StringBuilder();

			int thruDateLag;

			// A negative lag is flagged here, but GetExpenses and GetInvoices do not check for
			// that.
			if (!Int32.TryParse(ThruDateLag, out thruDateLag) || thruDateLag < 0) { flags.Append("ThruDate must be a positive number" + Environment.NewLine); }
			if (String.IsNullOrEmpty(OwnerLevel)) { flags.Append("OwnerLevel is a required field" + Environment.NewLine); }

			validations = flags.ToString();
			// Only the last character of the final newline is cut, so with "\r\n" a trailing "\r"
			// is left.
			validations = (validations.Length > 0) ? validations.Remove(validations.Length - 1, 1) : validations;

			return validations;
		} 
		#endregion
	}
}
