/*
 * Settings for reading category paths from a named product custom attribute, split by a separator
 * character and matched by name with or without case sensitivity. The nested creation setting is
 * shown as an expandable node in the property grid. ToString combines the values into one readable
 * summary.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable()]
    public class CategoryLookupSetting
    {
        [DisplayName("Enabled")]
        [Description("Specifies if Category paths will be provided in the Product data.")]
        public bool Enabled { get; set; }

        [DisplayName("Category Field Name")]
        [Description("Specifies the custom_attribute name on the product that will contain the category data.")]
        public QuaberiaObject CategoryFieldName { get; set; }

        [DisplayName("Category Field Separator")]
        [Description("Specifies the separator character to use when processing the Category paths.")]
        public QuaberiaObject CategoryFieldSeparator { get; set; }

        [DisplayName("Case Sensitive Category Names")]
        [Description("Determines if a case sensitive search will be used when matching category names.")]
        public bool CaseSensitive { get; set; }

        [DisplayName("Create Categories")]
        [Description("Should categories that don't exist be created.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CategoryCreateSetting CategoryCreateSetting { get; set; }

        /// <summary>
        /// Defaults: lookup off, field "category_structure", separator ";", case-sensitive matching
        /// and a creation setting that is itself disabled.
        /// </summary>
        public CategoryLookupSetting()
        {
            Enabled = false;
            CategoryFieldName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "category_structure");
            CategoryFieldSeparator = new QuaberiaObject(QuaberiaObjectType.StaticValue, ";");
            CategoryCreateSetting = new CategoryCreateSetting();
            CaseSensitive = true;
        }

        public override string ToString()
        {
            var desc = String.Empty;

            // With lookup and creation both enabled, the text ends in ", creating categories that
            // don't exist"; a null creation setting counts as not creating.
            if (Enabled)
                desc = String.Format("Reading categories from Field with name '{0}', using the separator character '{1}'{2}",
                    CategoryFieldName, CategoryFieldSeparator, ((CategoryCreateSetting != null && CategoryCreateSetting.Enabled) ? ", creating categories that don't exist" : string.Empty));
            else
                desc = "Not looking up categories";

            return desc;
        }
    }
}
