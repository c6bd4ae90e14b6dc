/*
 * Requests the server's GetUnpostedExpenses list, filtered by an owner level and by a thru date
 * that lies ThruDateLag days before the current local time. Both settings default to "0".
 * VelriRenQuery.RunInternal runs Validation, posts the text returned by GetParamList and writes
 * the reply to the output file.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[Serializable]
	public class GetExpenses : VelriRenQuery
	{
		#region Variables
		private string _ownerLevel = String.Empty;
		private string _thruDateLag = String.Empty; 
		#endregion
		
		#region Parameters

		[Category("VelriRen GetExpenses Settings")]
		[Description("The owner level.")]
		public string OwnerLevel { get { return _ownerLevel; } set { _ownerLevel = value; } }
		
		[Category("VelriRen GetExpenses Settings")]
		[Description("The number of days between today and the thru date.")]
		public string ThruDateLag { get { return _thruDateLag; } set { _thruDateLag = value; } } 
		#endregion
		
		#region Constructor
		[Category("VelriRen GetInvoices Settings")]
		[Description("Returns a list of unposted (closed and unbatched) expenses currently in the system.  This list can be filtered by OwnerLevel (location) and ThruDate. The user must have Inquire Level security access to retrieve this information.")]
		public GetExpenses()
		{
			Name = "Download Expenses";
			ThruDateLag = "0";
			OwnerLevel = "0";
			Method = "GetUnpostedExpenses";
		}
		#endregion
		
		#region Overrides
		public override string GetParamList()
		{
			// With lag "0" and owner level "0" this gives "&paramList=ThruDate_<current
			// time>|OwnerLevel_0"; a negative lag such as "-2" moves the date two days ahead.
			return "&paramList=ThruDate_" + DateTime.Now.AddDays(-Convert.ToInt32(_thruDateLag)).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "|OwnerLevel_" + OwnerLevel;
		}

		public override string Validation()
		{
			string validations = String.Empty;
			System.Text.StringBuilder flags = new System.Text.StringBuilder();

			int outValue;

			// Only checks that the lag parses as an integer, so negative values pass here.
			if (!Int32.TryParse(ThruDateLag, out outValue)) { flags.Append("ThruDate must be a positive number" + Environment.NewLine); }
			// An empty OwnerLevel is flagged; "0" passes.
			if (String.IsNullOrEmpty(OwnerLevel)) { flags.Append("OwnerLevel is a required field" + Environment.NewLine); }

			validations = flags.ToString();
			// Removes the last character of the joined messages; an empty result stays empty.
			validations = (validations.Length > 0) ? validations.Remove(validations.Length - 1, 1) : validations;

			return validations;
		} 
		#endregion
	}
}
