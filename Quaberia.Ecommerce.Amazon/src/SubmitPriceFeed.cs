/*
 * A price feed task: a SubmitFeedBase whose feed type is preset to product pricing data.
 */
#region Using Directives

using System;
using System.ComponentModel;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using Quaberia.Ecommerce.Amazon.Objects;

#endregion

namespace Quaberia.Ecommerce.Amazon
{
	[Serializable]
	[Task("Import Price Feed", "Workflow")]
	[HelpLink("amazon-marketplace/import-price-feed.html")]
	public class SubmitPriceFeed : SubmitFeedBase
	{
		#region JobIngredient Properties

		/// <summary>
		/// Hides the base FeedType from the property grid and marks it obsolete. The value actually
		/// used is the base.FeedType set in the constructor.
		/// </summary>
		[Browsable(false)]
		[Obsolete("", false)]
		public FeedType FeedType { get; set; }

		#endregion

		#region JobIngredient Implementation

		public SubmitPriceFeed() : base ()
		{
			Name = "Import Price Feed";
			base.FeedType = FeedType._POST_PRODUCT_PRICING_DATA_;
		}
		#endregion
	}
}
