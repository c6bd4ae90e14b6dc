/*
 * Requests the server's GetUnpostedInvoices list, filtered by an owner level and by a thru date
 * ThruDateLag days before the current local time, with both settings defaulting to "0". It shares
 * its parameter format with GetExpenses, but its Validation checks only the lag.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[Serializable]
	public class GetInvoices : VelriRenQuery
	{
		#region Variables
		private string _ownerLevel = String.Empty;
		private string _thruDateLag = String.Empty; 
		#endregion
		
		#region Parameters

		[Category("VelriRen GetInvoices Settings")]
		[Description("The owner level.")]
		public string OwnerLevel { get { return _ownerLevel; } set { _ownerLevel = value; } }
		
		[Category("VelriRen GetInvoices Settings")]
		[Description("The number of days between today and the thru date.")]
		public string ThruDateLag { get { return _thruDateLag; } set { _thruDateLag = value; } } 
		#endregion
		
		#region Constructor
		[Category("VelriRen GetInvoices Settings")]
		[Description("Returns a list of unposted (closed and unbatched) invoices currently in the system.  This list can be filtered by OwnerLevel (location) and ThruDate. The user must have Inquire Level security access to retrieve this information.")]
		public GetInvoices()
		{
			Name = "Download Invoices";
			ThruDateLag = "0";
			OwnerLevel = "0";
			Method = "GetUnpostedInvoices";
		}
		#endregion
		
		#region Overrides
		public override string GetParamList()
		{
			// A lag of "1" gives a timestamp one day before now; OwnerLevel is appended as it is,
			// so an empty value is sent as "OwnerLevel_".
			return "&paramList=ThruDate_" + DateTime.Now.AddDays(-Convert.ToInt32(_thruDateLag)).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "|OwnerLevel_" + OwnerLevel;
		}

		public override string Validation()
		{
			string validations = String.Empty;
			System.Text.StringBuilder flags = new System.Text.StringBuilder();

			int outValue;

			// Only checks that the lag parses; negative values and an empty OwnerLevel are not
			// flagged.
			if (!Int32.TryParse(ThruDateLag, out outValue)) { flags.Append("ThruDate must be a positive number" + Environment.NewLine); }

			validations = flags.ToString();
			validations = (validations.Length > 0) ? validations.Remove(validations.Length - 1, 1) : validations;

			return validations;
		} 
		#endregion
	}
}
