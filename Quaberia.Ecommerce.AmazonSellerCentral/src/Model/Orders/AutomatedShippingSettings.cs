/*
 * Records whether automated shipping applies and, when it does, the carrier and ship method, both
 * stored as strings.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class AutomatedShippingSettings
	{
		#region Properties
		public bool? HasAutomatedShippingSettings { get; set; }
		public string AutomatedCarrier { get; set; } // enum CarrierEnum
		public string AutomatedShipMethod { get; set; } // enum ShipMethodEnum
		#endregion
	}
}
