using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// Payout List Response
	/// </summary>
	public class PayoutListResponse: BaseListResponse<Payout>
	{
		/// <summary>
		/// Payouts
		/// </summary>
		[JsonProperty("payouts")]
		public List<Payout> Payouts { get; set; }

		/// <summary>
		/// Values
		/// </summary>
		public override IEnumerable<Payout> Values => this.Payouts;
	}
}
