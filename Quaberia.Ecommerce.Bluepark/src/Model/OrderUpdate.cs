/*
 * Request body for updating a Bluepark order. Descriptive fields map to the order's JSON names,
 * and the do_ fields request actions. Nullable values and the nested channel and status objects
 * have ShouldSerialize methods, so unset ones are left out of the JSON and only supplied values
 * are sent.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;

namespace Quaberia.Ecommerce.Bluepark.Model
{
	public class OrderUpdate : BaseQuaberiaBlueparkImportModel
	{
		[JsonProperty("order_number")]
		public string Number { get; set; }

		/// <summary>
		/// Starts as an empty Channel so callers can set its members directly.
		/// ShouldSerializeChannel keeps that empty object out of the JSON.
		/// </summary>
		[JsonProperty("channel")]
		public Channel Channel { get; set; } = new Channel();

		public bool ShouldSerializeChannel()
		{
			// Any one of ID, Name, OrderID or OrderNumber is enough to send the whole channel
			// object.
			return Channel != null && (!string.IsNullOrEmpty(Channel.ID)
				|| !string.IsNullOrEmpty(Channel.Name)
				|| Channel.OrderID.HasValue
				|| !string.IsNullOrEmpty(Channel.OrderNumber));
		}

		[JsonProperty("order_date")]
		public Nullable<DateTime> Date { get; set; }

		public bool ShouldSerializeDate()
		{
			return Date.HasValue;
		}

		[JsonProperty("invoice_number")]
		public string InvoiceNumber { get; set; }

		[JsonProperty("invoice_date")]
		public Nullable<DateTime> InvoiceDate { get; set; }

		public bool ShouldSerializeInvoiceDate()
		{
			return InvoiceDate.HasValue;
		}

		[JsonProperty("delivery_date")]
		public Nullable<DateTime> DeliveryDate { get; set; }

		public bool ShouldSerializeDeliveryDate()
		{
			return DeliveryDate.HasValue;
		}

		[JsonProperty("despatch_date")]
		public Nullable<DateTime> DespatchDate { get; set; }

		public bool ShouldSerializeDespatchDate()
		{
			return DespatchDate.HasValue;
		}

		[JsonProperty("status")]
		public Status Status { get; set; } = new Status();

		public bool ShouldSerializeStatus()
		{
			// Status is sent when it has an ID or a Name. The empty default object is omitted.
			return Status != null && (!string.IsNullOrEmpty(Status.ID) || !string.IsNullOrEmpty(Status.Name));
		}

		[JsonProperty("custom_status")]
		public Status CustomStatus { get; set; } = new Status();

		public bool ShouldSerializeCustomStatus()
		{
			return CustomStatus != null && (!string.IsNullOrEmpty(CustomStatus.ID) || !string.IsNullOrEmpty(CustomStatus.Name));
		}

		/// <summary>
		/// Nullable so that no value differs from false: null leaves paid out, while false sends
		/// it.
		/// </summary>
		[JsonProperty("paid")]
		public Nullable<bool> IsPaid { get; set; }

		public bool ShouldSerializeIsPaid()
		{
			return IsPaid.HasValue;
		}

		[JsonProperty("paid_on")]
		public Nullable<DateTime> PaymentDate { get; set; }

		public bool ShouldSerializePaymentDate()
		{
			return PaymentDate.HasValue;
		}

		[JsonProperty("payment_type")]
		public string PaymentType { get; set; }

		[JsonProperty("payment_taken")]
		public Nullable<double> PaymentReceivedTotal { get; set; }

		public bool ShouldSerializePaymentReceivedTotal()
		{
			return PaymentReceivedTotal.HasValue;
		}

		[JsonProperty("payment_refunded")]
		public Nullable<double> PaymentRefundedTotal { get; set; }

		public bool ShouldSerializePaymentRefundedTotal()
		{
			return PaymentRefundedTotal.HasValue;
		}

		[JsonProperty("completed_on")]
		public Nullable<DateTime> CompletionDate { get; set; }

		public bool ShouldSerializeCompletionDate()
		{
			return CompletionDate.HasValue;
		}

		[JsonProperty("completed_by")]
		public string CompletedBy { get; set; }

		/// <summary>
		/// The action flags and amounts below are non-nullable and have no ShouldSerialize method,
		/// so they are always written, as false or 0 when unset. The string fields are dropped when
		/// null only under BlueparkJsonSerializer's default null handling.
		/// </summary>
		[JsonProperty("do_process")]
		public bool Process { get; set; }

		[JsonProperty("do_send_email")]
		public bool SendEmail { get; set; }

		[JsonProperty("do_take_payment")]
		public bool Pay { get; set; }

		[JsonProperty("do_take_amount")]
		public double PayAmount { get; set; }

		[JsonProperty("do_refund_payment")]
		public bool RefundPayment { get; set; }

		[JsonProperty("do_refund_amount")]
		public double RefundAmount { get; set; }

		[JsonProperty("do_tracking_number")]
		public string TrackingNumber { get; set; }

		[JsonProperty("do_append_to_email")]
		public string EmailSuffix { get; set; }

		[JsonProperty("do_send_confirmation")]
		public bool SendConfirmation { get; set; }
	}
}
