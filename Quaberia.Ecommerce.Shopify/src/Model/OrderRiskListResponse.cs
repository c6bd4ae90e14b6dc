/*
 * Binds the JSON "risks" array to Risks, which Values returns as is.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
	public class OrderRiskListResponse : BaseListResponse<OrderRisk>
	{
		/// <summary>
		/// OrderRisks
		/// </summary>
		[JsonProperty("risks")]
		public List<OrderRisk> Risks { get; set; }

		/// <summary>
		/// Null when the payload has no "risks" key.
		/// </summary>
		public override IEnumerable<OrderRisk> Values => this.Risks;
	}
}
