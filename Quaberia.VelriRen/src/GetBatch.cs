/*
 * Requests that the server build a batch of unposted records. It sends method CreateBatch with a
 * ThruDate worked out from a day lag, an owner level, a newly made batch id and three flags
 * choosing invoices, expenses and inventory. The batch id is stored in the parent's variables
 * under Consts.BATCH_ID, where PostBatch and PostBatchTask read it later.
 * VelriRenQuery.RunInternal does the sending and writes the reply, calling Validation and then
 * GetParamList.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Invoices and expenses are on and inventory is off by default; this is set by the field
	/// initialisers and again in the constructor.
	/// </summary>
	[Serializable]
	public class GetBatch : VelriRenQuery
	{
		#region Variables
		private string _ownerLevel = String.Empty;
		private string _glBatchId = Guid.NewGuid().ToString();
		private string _thruDateLag = String.Empty;
		private bool _export_expenses = true;
		private bool _export_invoices = true;
		private bool _export_inventory = false;
		#endregion
		
		#region Parameters

		[Category("Export Settings")]
		[Description("The owner level.")]
		public string OwnerLevel { get { return _ownerLevel; } set { _ownerLevel = value; } }
		
		/// <summary>
		/// Kept as text and parsed only in Validation and GetParamList; it starts empty, so it
		/// needs a value before a run.
		/// </summary>
		[Category("Export Settings")]
		[Description("The number of days between today and the thru date.")]
		public string ThruDateLag { get { return _thruDateLag; } set { _thruDateLag = value; } }

		[Category("Export Settings")]
		[Description("Select this option to export Expenses.")]
		public bool ExportExpenses { get { return _export_expenses; } set { _export_expenses = value; } }

		[Category("Export Settings")]
		[Description("Select this option to export Invoices.")]
		public bool ExportInvoices { get { return _export_invoices; } set { _export_invoices = value; } }

		[Category("Export Settings")]
		[Description("Select this option to export Inventory.")]
		public bool ExportInventory { get { return _export_inventory; } set { _export_inventory = value; } }
		#endregion
		
		#region Constructor
		[Category("VelriRen GetInvoices Settings")]
		[Description("Creates a new batch in the system consisting of the filtered list of unposted invoices and/or expenses.  The invoice/ expense/ inventory information is returned as an Xml string. The user must have Add Level security access to create a new batch.")]
		public GetBatch()
		{
			this.Name = "Download Batch";
			ExportExpenses = true;
			ExportInventory = false;
			ExportInvoices = true;

			// RunInternal sends this as the method query parameter.
			Method = "CreateBatch"; 
		}
		#endregion
		
		#region Overrides
		/// <summary>
		/// Each call stores a new GUID under BATCH_ID, replacing any earlier one, then reads it
		/// back for GLBatchID_. With lag "2", OwnerLevel "5" and the default flags it returns
		/// "&amp;paramList=ThruDate_&lt;now minus 2 days as yyyy-MM-dd
		/// HH:mm:ss&gt;|OwnerLevel_5|GLBatchID_&lt;guid&gt;|ExportInvoices_True|ExportExpenses_True|ExportInventory_False".
		/// Convert.ToInt32 throws FormatException when the lag is not an integer.
		/// </summary>
		public override string GetParamList()
		{
			Parent.Variables.Upsert(Quaberia.VelriRen.Consts.BATCH_ID, Guid.NewGuid().ToString(), false);
			return "&paramList=ThruDate_" + DateTime.Now.AddDays(-Convert.ToInt32(_thruDateLag)).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "|OwnerLevel_" + _ownerLevel + "|GLBatchID_" + Parent.Variables.Search(Quaberia.VelriRen.Consts.BATCH_ID)+"|ExportInvoices_"+_export_invoices.ToString() + "|ExportExpenses_" + _export_expenses.ToString()  + "|ExportInventory_" + _export_inventory.ToString();
		}

		public override string Validation()
		{
			string validations = String.Empty;
			System.Text.StringBuilder flags = new System.Text.StringBuilder();

			int thruDateLag;

			// Zero passes; only text that is not an integer, or a value below zero, is flagged.
			if (!Int32.TryParse(ThruDateLag, out thruDateLag) || thruDateLag < 0) { flags.Append("ThruDate must be a positive number" + Environment.NewLine); }
			
			validations = flags.ToString();
			// Removes the last character of the joined messages; an empty result stays empty.
			validations = (validations.Length > 0) ? validations.Remove(validations.Length - 1, 1) : validations;

			return validations;
		} 
		#endregion
	}
}
