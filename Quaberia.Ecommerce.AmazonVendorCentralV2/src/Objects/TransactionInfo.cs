/*
 * Pairs a record of type T with the transaction id and date it was submitted under, so a later
 * status result can be matched back to the data that was sent.
 */
using System;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentSandbox_2021_10_28;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorOrder;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorShipment;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Objects
{
	public class TransactionInfo<T>
	{
		public string TransactionId { get; set; }

		public DateTime TransactionDate { get; set; }

		public T Data { get; set; }
	}
}
