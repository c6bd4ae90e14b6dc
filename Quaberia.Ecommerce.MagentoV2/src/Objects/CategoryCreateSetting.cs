/*
 * Settings edited in a property grid, where DisplayName and Description label each option,
 * controlling whether missing categories are created and which values new categories get. The
 * sort-by list is stored privately and deduplicated on every read and write. ToString gives the
 * one-line summary shown for the collapsed setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable()]
    public class CategoryCreateSetting
    {
        [DisplayName("Enabled")]
        [Description("Specifies if Categories that don't exist on Magento should be created.")]
        public bool Enabled { get; set; }

        [DisplayName("New Category Is Active Value")]
        [Description("Specifies if newly created categories should be marked as active/inactive.")]
        public bool NewCategoryIsActive { get; set; }

        [DisplayName("New Category Include In Menu Value")]
        [Description("Specifies if newly created categories should be included in the menu.")]
        public bool NewCategoryIncludeInMenu { get; set; }

        /// <summary>
        /// The Editor attribute opens a string collection editor for the list in the designer.
        /// </summary>
        [DisplayName("New Category Available Sort By Value")]
        [Description("Specifies the fields that can be sorted by for newly created categories.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public List<string> NewCategoryAvailableSortBy
        {
            // Each get returns a new deduplicated copy, so changing the returned list does not
            // change the stored one; set a new list instead.
            get { return _newCategoryAvailableSortBy.Distinct().ToList(); }
            // Needs a non-null list; assigning ["name", "name", "sku"] stores ["name", "sku"].
            set { _newCategoryAvailableSortBy = value.Distinct().ToList(); }
        }

        [DisplayName("New Category Default Sort By Value")]
        [Description("Specifies the default field to sort by for newly created categories.")]
        public string NewCategoryDefaultSortBy { get; set; }

        /// <summary>
        /// The field initializer runs before the constructor, so new settings start with these four
        /// sort fields; NewCategoryDefaultSortBy has no default and stays null.
        /// </summary>
        private List<string> _newCategoryAvailableSortBy = new List<string>() { "position", "name", "sku", "price" };

        public CategoryCreateSetting()
        {
            Enabled = false;
            NewCategoryIsActive = true;
            NewCategoryIncludeInMenu = true;
        }

        public override string ToString()
        {
            var desc = String.Empty;

            if (Enabled)
                desc = "Creating categories that don't exist";
            else
                desc = "Not creating categories that don't exist";

            return desc;
        }
    }
}
