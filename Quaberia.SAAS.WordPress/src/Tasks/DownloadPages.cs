/*
 * Exports WordPress pages from the "pages" resource through the date-filtered download pipeline;
 * with detailed export on, each page is given its author and its parent page from per-run lookups.
 */
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;

namespace Quaberia.SAAS.WordPress.Tasks
{
	[Task("Export Pages", "Workflow")]
	[HelpLink("wordpress/export-pages.html")]
	public class DownloadPages : WordPressDateFilterableDownloadBase<Page>
	{
		private PageLookup _pageLookup;
		private UserLookup _userLookup;

		public DownloadPages() : base("wordpress_export_pages.xml")
		{
			this.Name = "Export Pages";
		}

		protected override void Initialize()
		{
			this._pageLookup = new PageLookup(this.Client);
			this._userLookup = new UserLookup(this.Client);
		}

		/// <summary>
		/// Runs in the base class's finally block even when Initialize never ran, and clearing
		/// fields that are already null is harmless.
		/// </summary>
		protected override void Deinitialize()
		{
			this._pageLookup = null;
			this._userLookup = null;
		}

		protected override string GetResource()
		{
			return "pages";
		}

		protected override void ProcessRelatedRecords(Page record)
		{
			record.author = this._userLookup.GetRecord(record.author_id, true);
			record.parent = this._pageLookup.GetRecord(record.parent_id, true);
		}
	}
}
