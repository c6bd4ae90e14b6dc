using System;
using System.Text.RegularExpressions;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// The page links of a Link response header, e.g.
    /// &lt;https://shop.myshopify.com/admin/api/2023-10/orders.json?limit=50&amp;page_info=abc&gt;; rel="next".
    /// </summary>
    public class LinkHeader
    {
        public string Next { get; private set; }
        public string Previous { get; private set; }

        /// <summary>
        /// Reads the next and previous links of a header value; null when there is no header.
        /// </summary>
        public static LinkHeader FromHeader(string header)
        {
            if (string.IsNullOrEmpty(header))
            {
                return null;
            }

            var linkHeader = new LinkHeader();
            foreach (Match match in Regex.Matches(header, "<([^>]*)>\\s*;\\s*rel=\"?([^\",;]*)\"?"))
            {
                if (match.Groups[2].Value.Equals("next", StringComparison.OrdinalIgnoreCase))
                {
                    linkHeader.Next = match.Groups[1].Value;
                }
                else if (match.Groups[2].Value.Equals("previous", StringComparison.OrdinalIgnoreCase))
                {
                    linkHeader.Previous = match.Groups[1].Value;
                }
            }
            return linkHeader;
        }
    }
}
