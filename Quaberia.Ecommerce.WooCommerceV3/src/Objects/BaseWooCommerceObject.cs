using System;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// Base class for all WooCommerce objects.
    /// </summary>
    public abstract class BaseWooCommerceObject : BaseWordPressObject
    {
        /// <summary>
        /// The date the object was created, in the site's timezone.
        /// </summary>
        public DateTime? date_created { get; set; }

        /// <summary>
        /// The date the object was created, in UTC.
        /// </summary>
        public DateTime? date_created_gmt { get; set; }

        /// <summary>
        /// The date the object was last modified, in the site's timezone.
        /// </summary>
        public DateTime? date_modified { get; set; }

        /// <summary>
        /// The date the object was last modified, in UTC.
        /// </summary>
        public DateTime? date_modified_gmt { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BaseWooCommerceObject()
            : base()
        {
        }
    }
}
