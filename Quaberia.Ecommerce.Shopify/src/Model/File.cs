/*
 * Holds one file record as read from and written back to XML. The caller gives either a remote URL
 * or a local path, with optional MIME type, content type and alt text. The upload task then fills
 * in the gid, status and creation time Shopify returns.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    [XmlType("file")]
    public class File : BaseShopifyObject
    {
        [XmlElement("gid")]
        public string Gid { get; set; }

        [XmlElement("file-url")]
        public string FileUrl { get; set; }

        [XmlElement("file-path")]
        public string FilePath { get; set; }

        [XmlElement("mime-type")]
        public string MimeType { get; set; }

        [XmlElement("content-type")]
        public FileContentTypeEnum? ContentType { get; set; }

        [XmlElement("alt-text")]
        public string AltText { get; set; }

        [XmlElement("file-status")]
        public string FileStatus { get; set; }

        [XmlElement("created-at")]
        public DateTime? CreatedAt { get; set; }
    }
}
