/*
 * Holds the switches for a general ledger export as plain settable properties with no logic of its
 * own. Each flag is a nullable bool, so an unset value stays distinct from false.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	public class GLExportSettings : AdditionalData.Object
	{
		public string glBatchID { get; set; }
		public bool? cogsFlag { get; set; }
		public bool? salesTaxFlag { get; set; }
		public bool? salesTaxGroupsFlag { get; set; }
		public bool? inventoryPostFlag { get; set; }
		public bool? expenseAsBillFlag { get; set; }
		public bool? expenseSummaryFlag { get; set; }
		public bool? exportInvoices { get; set; }
		public bool? exportExpenses { get; set; }
		public bool? exportInventory { get; set; }
		public bool? syncPayments { get; set; }
		/// <summary>
		/// Only a stored timestamp; nothing in this class updates it when syncPayments is set.
		/// </summary>
		public DateTime? lastPaymentSync { get; set; }
		public bool? dropShipCogsFlag { get; set; }
		public bool? UomProductFlag { get; set; }
	}
}
