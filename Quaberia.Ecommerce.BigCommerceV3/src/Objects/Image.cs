/*
 * Data classes for product images and videos. Every value-type property is nullable, so a field
 * missing from the JSON stays null and, given the serializer's null handling, is left out when
 * sent. XmlType sets the element names used when these objects are written as XML.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("image")]
    public class Image
    {
        public int? id { get; set; }
        public bool? is_thumbnail { get; set; }
        public int? sort_order { get; set; }
        public string description { get; set; }
        public int? product_id { get; set; }
        public string image_file { get; set; }
        public string url_zoom { get; set; }
        public string url_standard { get; set; }
        public string url_thumbnail { get; set; }
        public string url_tiny { get; set; }
        public DateTime? date_modified { get; set; }
    }
    [XmlType("video")]
    public class Video
    {
        public int? id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public int? sort_order { get; set; }
        public string type { get; set; }
        public int? video_id { get; set; }
        public int? product_id { get; set; }
        public string length { get; set; }
    }
}
