/*
 * Data holder for one B2B Wave category, read from the API and written to XML as a category
 * element. Most optional fields are nullable and have a matching ShouldSerialize method. The
 * serializers call that method and omit the field when it returns false, so unset values produce
 * no output. The id and custom fields come from B2BWaveBaseObject.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    [XmlType("category")]
    public class Category : B2BWaveBaseObject
    {
        public Category() { }

        public string name { get; set; }
        public string description { get; set; }
        public string meta_description { get; set; }
        public bool? is_active { get; set; }
        /// <summary>
        /// Each ShouldSerialize method follows this shape: the field is written only when it holds
        /// a value. With is_active left null, no is_active element is produced.
        /// </summary>
        public bool ShouldSerializeis_active()
        {
            return is_active.HasValue;
        }
        /// <summary>
        /// discount and parent_id are typed object, so the check is against null, not HasValue.
        /// </summary>
        public object discount { get; set; }
        public bool ShouldSerializediscount()
        {
            return discount != null;
        }
        public DateTime? created_at { get; set; }
        public bool ShouldSerializecreated_at()
        {
            return created_at.HasValue;
        }
        public DateTime? updated_at { get; set; }
        public bool ShouldSerializeupdated_at()
        {
            return updated_at.HasValue;
        }
        public object parent_id { get; set; }
        public bool ShouldSerializeparent_id()
        {
            return parent_id != null;
        }
        public int? lft { get; set; }
        public bool ShouldSerializelft()
        {
            return lft.HasValue;
        }
        public int? rgt { get; set; }
        public bool ShouldSerializergt()
        {
            return rgt.HasValue;
        }
        public int? depth { get; set; }
        public bool ShouldSerializedepth()
        {
            return depth.HasValue;
        }
        public int? measurement_unit_id { get; set; }
        public bool ShouldSerializemeasurement_unit_id()
        {
            return measurement_unit_id.HasValue;
        }
        /// <summary>
        /// String fields have no ShouldSerialize method, so their output follows each serializer's
        /// own null handling.
        /// </summary>
        public string meta_title { get; set; }
        public string image_file_name { get; set; }
        public string image_content_type { get; set; }
        public int? image_file_size { get; set; }
        public bool ShouldSerializeimage_file_size()
        {
            return image_file_size.HasValue;
        }
        public DateTime? image_updated_at { get; set; }
        public bool ShouldSerializeimage_updated_at()
        {
            return image_updated_at.HasValue;
        }
        public bool? is_private { get; set; }
        public bool ShouldSerializeis_private()
        {
            return is_private.HasValue;
        }
        public bool? subcategories_private { get; set; }
        public bool ShouldSerializesubcategories_private()
        {
            return subcategories_private.HasValue;
        }
        /// <summary>
        /// category_path has no check of its own.
        /// </summary>
        public string category_path { get; set; }
    }
}
