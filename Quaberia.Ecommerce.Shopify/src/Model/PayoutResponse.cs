using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// Payout Response
	/// </summary>
	public class PayoutResponse : BaseObjectResponse<Payout>
	{
		/// <summary>
		/// Payout Object
		/// </summary>
		[JsonProperty("payout")]
		public Payout Payout { get; set; }

		/// <summary>
		/// Value
		/// </summary>
		public override Payout Value => this.Payout;
	}
}
