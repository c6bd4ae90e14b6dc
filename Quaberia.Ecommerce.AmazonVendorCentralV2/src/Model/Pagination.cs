/*
 * Holds the nextToken that a paged response returns for requesting the next page.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
	public class Pagination
	{
		[JsonProperty( PropertyName = "nextToken" )]
		public string NextToken { get; set; }
	}
}
