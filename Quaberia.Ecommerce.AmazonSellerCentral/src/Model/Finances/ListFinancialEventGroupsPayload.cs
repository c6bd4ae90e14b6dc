using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes information about a financial event groups.
	/// </summary>
	public class ListFinancialEventGroupsPayload
	{
		/// <summary>
		/// Gets or sets the next token.
		/// </summary>
		/// <value>The next token.</value>
		public string NextToken { get; set; }

		/// <summary>
		/// Gets or sets the list of financial event groups.
		/// </summary>
		/// <value>The financial event group list.</value>
		public List<FinancialEventGroup> FinancialEventGroupList { get; set; }
	}
}
