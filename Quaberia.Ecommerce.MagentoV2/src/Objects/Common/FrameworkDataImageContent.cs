/*
 * Holds an image's name, type and data as three strings; nothing in the class encodes, decodes or
 * checks the data.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects.Common
{
    // FrameworkDataImageContent -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#FrameworkDataImageContent
    // Generated 2023-06-28T19:43:38+00:00
    // VERSION: "2.4.5"
    [Serializable()]
    public class FrameworkDataImageContent : CustomObject
    {
        public string base64_encoded_data { get; set; }
        public string type { get; set; }
        public string name { get; set; }
    }
}
