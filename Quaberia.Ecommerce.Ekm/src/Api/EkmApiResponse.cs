using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Api
{
	/// <summary>
	/// An answer of the EKM API: the record or page of records in data, and for lists the paging
	/// in meta.
	/// </summary>
	public class EkmApiResponse<T>
	{
		[JsonProperty("data")]
		public T Data { get; set; }

		[JsonProperty("meta")]
		public EkmApiResponseMeta Meta { get; set; }
	}

	public class EkmApiResponseMeta
	{
		[JsonProperty("items_total")]
		public int ItemsTotal { get; set; }

		[JsonProperty("pages_total")]
		public int PagesTotal { get; set; }
	}
}
