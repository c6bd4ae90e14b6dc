/*
 * Exports WordPress posts, adding optional category, status and tag filters to the query that the
 * date-filtered base builds. Filter values are read once per run, before paging starts, and are
 * sent with every page request. With detailed export on, each post gets its author, and its
 * category and tag id lists are turned into full records through per-run lookups.
 */
using RestSharp;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;

namespace Quaberia.SAAS.WordPress.Tasks
{
	[Task("Export Posts", "Workflow")]
	[HelpLink("wordpress/export-posts.html")]
	public class DownloadPosts : WordPressDateFilterableDownloadBase<Post>
	{
		private CategoryLookup _categoryLookup;
		private TagLookup _tagLookup;
		private UserLookup _userLookup;

		[Category("Export Settings")]
		[DisplayName("Category")]
		[Description("Limits the posts returned based on the category slug. Leave blank to export posts with any category.")]
		public QuaberiaObject Category { get; set; }
		[Category("Export Settings")]
		[DisplayName("Status")]
		[Description("Limits the posts returned based on status. Leave blank to export posts with any status.")]
		public QuaberiaObject PostStatus { get; set; }
		[Category("Export Settings")]
		[DisplayName("Tag")]
		[Description("Limits the posts returned based on the tag. Leave blank to export posts with any tag.")]
		public QuaberiaObject Tag { get; set; }


		public DownloadPosts() : base("wordpress_export_posts.xml")
		{
			this.Name = "Export Posts";
			this.Category = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			this.PostStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			this.Tag = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override void Initialize()
		{
			this._categoryLookup = new CategoryLookup(this.Client);
			this._tagLookup = new TagLookup(this.Client);
			this._userLookup = new UserLookup(this.Client);
		}

		protected override void Deinitialize()
		{
			this._categoryLookup = null;
			this._tagLookup = null;
			this._userLookup = null;
		}

		protected override string GetResource()
		{
			return "posts";
		}

		/// <summary>
		/// Extends the base list of search and date parameters and is called once per run, before
		/// the first page. Example: Category "news" with Status and Tag blank adds
		/// filter[category_name]=news and status=any.
		/// </summary>
		protected override List<Parameter> GetAdditionalParameters()
		{
			var list = base.GetAdditionalParameters();

			var workingCategory = this.Category.GetObjectValue(true, true);
			if (!string.IsNullOrEmpty(workingCategory))
			{
				list.Add(new QueryParameter("filter[category_name]", workingCategory));
			}

			var workingPostStatus = this.PostStatus.GetObjectValue(true, true);
			if (!string.IsNullOrEmpty(workingPostStatus))
			{
				list.Add(new QueryParameter("status", workingPostStatus));
			}
			else
			{
				list.Add(new QueryParameter("status", "any"));
			}

			var workingTag = this.Tag.GetObjectValue(true, true);
			if (!string.IsNullOrEmpty(workingTag))
			{
				list.Add(new QueryParameter("filter[tag]", workingTag));
			}

			return list;
		}

		/// <summary>
		/// Runs only when Export Detailed is set; categories and tags each resolve a whole id list,
		/// while the author resolves a single id.
		/// </summary>
		protected override void ProcessRelatedRecords(Post record)
		{
			record.author = this._userLookup.GetRecord(record.author_id, true);
			record.categories = this._categoryLookup.GetRecords(record.category_ids);
			record.tags = this._tagLookup.GetRecords(record.tag_ids);
		}
	}
}
