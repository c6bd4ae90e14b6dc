/*
 * Request body for a status change: the new status and whether to email the customer.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class OrderStatusUpdate : BaseEkmObject
	{
		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("email_customer")]
		public bool? EmailCustomer { get; set; }
	}
}
