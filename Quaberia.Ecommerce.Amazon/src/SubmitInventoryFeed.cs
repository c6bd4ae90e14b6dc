/*
 * Pins the base submit task to the inventory availability feed type, leaving the rest of the
 * submission to SubmitFeedBase.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Amazon.Objects;
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Amazon
{
    [Serializable]
    [Task("Import Inventory Feed", "Workflow")]
    [HelpLink("amazon-marketplace/import-inventory-feed.html")]
    public class SubmitInventoryFeed : SubmitFeedBase
    {
        #region Properties

        /// <summary>
        /// Hides the inherited setting from the designer. GetResponse reads the base property, so a
        /// value set on this one is never submitted.
        /// </summary>
        [Browsable(false)]
        [Obsolete("", false)]
        public new FeedType FeedType { get; set; }
        #endregion

        #region Constructors

        public SubmitInventoryFeed()
        {
            Name = "Import Inventory Feed";
            base.FeedType = FeedType._POST_INVENTORY_AVAILABILITY_DATA_;
        }

        #endregion
    }
}
