/*
 * Pairs a charge type name with its Currency amount.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	public class ChargeComponent
	{
		#region Properties
		public string ChargeType { get; set; }
		public Currency ChargeAmount { get; set; }
		#endregion
	}
}
