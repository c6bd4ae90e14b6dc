/*
 * Export task for Bluepark orders that adds optional filters to the base task's query parameters:
 * a list of order IDs, plus either a standard or a custom status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;
using Quaberia.Ecommerce.Bluepark.Enums;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
	[Task("Export Orders")]
	[HelpLink("bluepark/export-orders.html")]
	public class ExportOrders : BaseBlueparkExportModifiedTask<Order>
	{

		[Category("Bluepark Settings")]
		[DisplayName("Custom Status ID")]
		[Description("You can optionally provide the ID of a custom status to filter the data returned from the Bluepark API.")]
		public Nullable<int> CustomOrderStatusID { get; set; }

		[Category("Bluepark Settings")]
		[DisplayName("Status")]
		[Description("You can optionally provide a status to filter the data returned from the BlueparkAPI.")]
		public Nullable<OrderStatus> OrderStatus { get; set; }

		[Category("Bluepark Settings")]
		[DisplayName("Order IDs")]
		[Description("You can optionally specify one or several order ID to filter the export from Bluepark. Please note, if you are specifying more than one ID, then comma separate the values (e.g, 1, 2, 3 etc.).")]
		public QuaberiaObject OrderIDs { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

		public ExportOrders() : base("orders")
		{
			Name = "Export Orders";
		}

		protected override string Resource => "orders";

		protected override string GetFriendlyIdentifier()
		{
			return CurrentRecord.Number;
		}
		/// <summary>
		/// Dictionary.Add throws if the base method already added the same key, so these names must
		/// not clash with the base parameters.
		/// </summary>
		protected override Dictionary<string, string> GetQueryParameters()
		{
			var queryParameters = base.GetQueryParameters();
			var isValidIDs = GetIDListFromQuaberiaObject(OrderIDs);
			// The tuple holds a validity flag, the parsed IDs and a message. Valid IDs 1, 2 and 3
			// become ids=1,2,3. Invalid input logs the message as a warning and adds no ids
			// filter.
			if (isValidIDs.Item1 && isValidIDs.Item2.Any())
			{
				queryParameters.Add("ids", string.Join(",", isValidIDs.Item2));
			}
			else if (!string.IsNullOrEmpty(isValidIDs.Item3))
			{
				Parent.Log.Warning(isValidIDs.Item3);
			}
			// The standard status wins: when both are set, the custom status ID is not sent.
			// status_id carries the enum's numeric value.
			if (OrderStatus.HasValue)
			{
				queryParameters.Add("status_id", $"{(int)OrderStatus.Value}");
			}
			else if (CustomOrderStatusID.HasValue)
			{
				queryParameters.Add("custom_status_id", $"{CustomOrderStatusID.Value}");
			}

			return queryParameters;
		}
	}
}
