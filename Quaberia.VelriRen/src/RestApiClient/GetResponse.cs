/*
 * The result of one GET: the parsed data plus the next and last page links taken from the Link
 * header.
 */
using System;

namespace Quaberia.VelriRen.RestApiClient
{
	public class GetResponse<T>
	{
		public T Data { get; set; }
		public Uri NextPageLink { get; set; }
		public Uri LastPageLink { get; set; }
		/// <summary>
		/// The getter reads the text after "page=" up to the next "&amp;". For example,
		/// "?page=7&amp;pageSize=25" gives 7. No link gives 1, and an unparsable value gives 0.
		/// </summary>
		public int LastPage
		{
			get
			{
				int page = 1;

				if (LastPageLink != null && LastPageLink.Query.Contains("page="))
				{
					string page1 = LastPageLink.Query.Substring(LastPageLink.Query.IndexOf("page=") + "page=".Length);

					if (page1.Contains("&"))
					{
						page1 = page1.Substring(0, page1.IndexOf("&"));
					}

					int.TryParse(page1, out page);
				}

				return page;
			}
		}
	}
}
