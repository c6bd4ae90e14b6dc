namespace Quaberia.Ecommerce.BigCommerce
{
	/// <summary>
	/// The record lists of the API that the tasks read; each name is also the path of its list and
	/// the root element of its XML.
	/// </summary>
	public enum Entity
	{
		customers,
		orders,
		products
	}

	/// <summary>
	/// The status an order export is limited to; each value is the API's status_id, and Any sends
	/// no status filter.
	/// </summary>
	public enum OrderStatus
	{
		Any = -1,
		Incomplete = 0,
		Pending = 1,
		Shipped = 2,
		PartiallyShipped = 3,
		Refunded = 4,
		Cancelled = 5,
		Declined = 6,
		AwaitingPayment = 7,
		AwaitingPickup = 8,
		AwaitingShipment = 9,
		Completed = 10,
		AwaitingFulfillment = 11,
		ManualVerificationRequired = 12,
		Disputed = 13,
		PartiallyRefunded = 14
	}

	/// <summary>
	/// The status an order is updated to; each value is sent as the order's status_id.
	/// </summary>
	public enum NotifyStatus
	{
		Pending = 1,
		Shipped = 2,
		PartiallyShipped = 3,
		Refunded = 4,
		Cancelled = 5,
		Declined = 6,
		AwaitingPayment = 7,
		AwaitingPickup = 8,
		AwaitingShipment = 9,
		Completed = 10,
		AwaitingFulfillment = 11,
		ManualVerificationRequired = 12,
		Disputed = 13,
		PartiallyRefunded = 14
	}
}
