/*
 * Carries one order note's data: local and GMT creation times, the note text and a nullable
 * customer flag.
 */
using System;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    public class OrderNote : BaseWordPressObject
    {
        public DateTime? date_created { get; set; }
        public DateTime? date_created_gmt { get; set; }
        public string note { get; set; }
        public bool? customer_note { get; set; }
    }
}
