using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task to get unposted inventory
	/// </summary>
	[Serializable]
	public class UnpostedInventoryTask : SingleCallBaseAccountingInterface
	{
		/// <summary>
		/// Calls the Velriren soap API to get the unposted inventory.
		/// </summary>
		private const string GetUnpostedInventory_Method = "GetUnpostedInventory";

		/// <summary>
		/// Optional owner level of the record.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Owner Level")]
		[Description("Optional owner level of the record.")]
		public QuaberiaObject OwnerLevel { get; set; }

		/// <summary>
		/// Optional  thru date for the latest invoice to include.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Thru Date")]
		[Description("Optional  thru date for the latest invoice to include.")]
		public DateTime ThruDate { get; set; }

		/// <summary>
		/// Constructor for the Unposted_Inventory_Task class
		/// </summary>
		public UnpostedInventoryTask() : base("unposted_inventory")
		{
			Name = "Unposted Inventory Task";
			// The owner level defaults to the string "0".
			OwnerLevel = new QuaberiaObject(QuaberiaObjectType.StaticValue, "0");
			// The thru date defaults to the moment the task object is created, not when it runs.
			ThruDate = DateTime.Now;
		}

		protected override string GetParamList()
		{
			// Builds for example "&paramList=ThruDate_2000-01-31 13:05:00|OwnerLevel_0"; HH keeps
			// a 24 hour clock.
			return "&paramList="
				+ $"ThruDate_{ThruDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}"
				+ $"|OwnerLevel_{(string)OwnerLevel}";
		}

		protected override string Method()
		{
			return GetUnpostedInventory_Method;
		}
	}
}
