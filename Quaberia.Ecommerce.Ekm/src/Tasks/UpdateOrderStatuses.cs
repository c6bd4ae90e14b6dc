/*
 * Updates order statuses. Each record needs a Status and is matched to an existing order by
 * searching on its order number. Only its status and the task-wide EmailCustomers flag are then
 * sent as a PUT to that order's status endpoint.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
	[Task("Update Order Statuses", "Workflow")]
	[HelpLink("ekm/update-order-statuses.html")]
	public class UpdateOrderStatuses : EkmImportBase<Order>
	{
		[Category("Import Settings")]
		[DisplayName("Email Customers")]
		[Description("Set to true to send email notifications to the customer about their order status change.")]
		public bool EmailCustomers { get; set; }

		public UpdateOrderStatuses() : base("order_status_updates")
		{
			Name = "Update Order Statuses";
			// Customers are not emailed unless this setting is turned on.
			EmailCustomers = false;
		}

		protected override string GetResource()
		{
			return "orders";
		}

		protected override bool PreValidateRecord(Order record)
		{
			var isValid = true;

			if (string.IsNullOrEmpty(record.Status))
			{
				LogError(record, "Status is a required field");
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Any Id already on the record is not consulted here. A record with no order number, or
		/// whose number finds no order, throws instead of returning null.
		/// </summary>
		protected override long? MatchRecord(Order record)
		{
			if (!string.IsNullOrEmpty(record.OrderNumber))
			{
				var criteria = $"order_number eq '{record.OrderNumber}'";
				var existingRecord = Search<Order>(GetResource(), criteria, out var existing);
				if (existingRecord.HasValue)
				{
					return existingRecord;
				}

				throw new Exception($"No matching order was found where {criteria}");
			}

			throw new Exception($"An Id or OrderNumber must be specified");
		}

		protected override Order UploadRecord(Order record)
		{
			if (record.Id.HasValue)
			{
				// No other fields from the order record are sent.
				var statusUpdate = new OrderStatusUpdate
				{
					Status = record.Status,
					EmailCustomer = EmailCustomers
				};
				return Client.Put<OrderStatusUpdate, Order>($"{GetResource()}/{record.Id}/status", statusUpdate);
			}

			throw new Exception("No matching order was found in EKM");
		}
	}
}
