/*
 * Holds one media gallery entry of a catalog product as a serializable data object. Its unique_id
 * reads and writes the numeric id through string conversion helpers, so it can be handled as an
 * IUniqueIdObject.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects.Common;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CatalogDataProductAttributeMediaGalleryEntry : CustomObject, IUniqueIdObject
    {
        public int? id { get; set; }
        public string media_type { get; set; }
        public string label { get; set; }
        public int? position { get; set; }
        public bool? disabled { get; set; }
        
        /// <summary>
        /// Because IsNullable is set, XmlSerializer writes a null types array as a nil element
        /// rather than leaving it out.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public string[] types { get; set; }
        public string file { get; set; }
        public FrameworkDataImageContent content { get; set; }

        public CatalogDataProductAttributeMediaGalleryEntryExtension extension_attributes { get; set; }
        
        public string unique_id
        {
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }
}
