/*
 * Exports WordPress comments through the shared date-filtered pipeline, which pages through the
 * "comments" resource and writes each record as XML. With detailed export on, each comment gets
 * its author, its post and its parent comment from lookups that live for one run.
 */
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;

namespace Quaberia.SAAS.WordPress.Tasks
{
	[Task("Export Comments", "Workflow")]
	[HelpLink("wordpress/export-comments.html")]
	public class DownloadComments : WordPressDateFilterableDownloadBase<Comment>
	{
		private CommentLookup _commentLookup;
		private PostLookup _postLookup;
		private UserLookup _userLookup;

		public DownloadComments() : base("wordpress_export_comments.xml")
		{
			this.Name = "Export Comments";
		}

		protected override string GetResource()
		{
			return "comments";
		}

		/// <summary>
		/// Runs after the API client exists, so each lookup is bound to this run's client.
		/// </summary>
		protected override void Initialize()
		{
			this._commentLookup = new CommentLookup(this.Client);
			this._postLookup = new PostLookup(this.Client);
			this._userLookup = new UserLookup(this.Client);
		}

		protected override void Deinitialize()
		{
			this._commentLookup = null;
			this._postLookup = null;
			this._userLookup = null;
		}

		/// <summary>
		/// Called only when Export Detailed is set, after the record's external id has been
		/// assigned.
		/// </summary>
		protected override void ProcessRelatedRecords(Comment record)
		{
			record.author = this._userLookup.GetRecord(record.author_id, true);
			record.post = this._postLookup.GetRecord(record.post_id, true);
			record.parent = this._commentLookup.GetRecord(record.parent_id, true);
		}
	}
}
