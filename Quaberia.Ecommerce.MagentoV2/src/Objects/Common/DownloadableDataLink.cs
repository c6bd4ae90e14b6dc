/*
 * Describes one downloadable-product link: its title, price, ordering and download limit, plus the
 * link and an optional sample, each given as a type, a file, file content or a URL.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // DownloadableDataLink -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#DownloadableDataLink
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class DownloadableDataLink : CustomObject
    {
        public int? id { get; set; }
        public string title { get; set; }
        public int? sort_order { get; set; }
        /// <summary>
        /// is_shareable is an int?, not a bool?, so the payload must carry a number.
        /// </summary>
        public int? is_shareable { get; set; }
        public double? price { get; set; }
        public int? number_of_downloads { get; set; }
        public string link_type { get; set; }
        public string link_file { get; set; }
        /// <summary>
        /// Uses the same content type as sample_file_content further down.
        /// </summary>
        public DownloadableDataFileContent link_file_content { get; set; }
        public string link_url { get; set; }
        public string sample_type { get; set; }
        public string sample_file { get; set; }
        public DownloadableDataFileContent sample_file_content { get; set; }
        public string sample_url { get; set; }
    }
}
