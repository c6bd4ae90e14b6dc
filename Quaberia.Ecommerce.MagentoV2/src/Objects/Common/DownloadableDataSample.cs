/*
 * Describes one downloadable-product sample with its title and ordering, and the sample given as a
 * type, a file, embedded file content or a URL.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // DownloadableDataSample -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#DownloadableDataSample
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class DownloadableDataSample : CustomObject
    {
        public int? id { get; set; }
        public string title { get; set; }
        public int? sort_order { get; set; }
        public string sample_type { get; set; }
        public string sample_file { get; set; }
        /// <summary>
        /// Uses DownloadableDataFileContent, as the link class does, so file content has one shape
        /// for both.
        /// </summary>
        public DownloadableDataFileContent sample_file_content { get; set; }
        public string sample_url { get; set; }
    }
}
