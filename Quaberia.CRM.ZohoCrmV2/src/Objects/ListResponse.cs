/*
 * Wraps a list API response: the data entries plus the paging info returned with them.
 */
using System.Collections.Generic;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public class ListResponse<T>
	{
		public List<T> data { get; set; }
		public Info info { get; set; }
	}

	public class Info
	{
		public int? per_page { get; set; }
		public int? count { get; set; }
		public int? page { get; set; }
		public bool? more_records { get; set; }
	}
}
