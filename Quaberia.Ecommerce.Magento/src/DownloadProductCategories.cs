/*
 * Exports product categories by fetching a category tree, from the root or below a chosen parent
 * id, and flattening it into the list the generic download base processes. While flattening, it
 * records each category's name and parent by id. The detailed pass reads the name map to fill in
 * parent names after fetching full info per category. The maps are rebuilt on every list
 * generation, so the detail step relies on the list step having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [HelpLink("magento/export-product-categories.html")]
    [Task("Export Product Categories", "Workflow")]
    [Serializable]
    public class DownloadProductCategories : GenericDownloadBase<Category,Category>
    {
        protected Dictionary<string, string> _categoryIdNameMap;
        protected Dictionary<string, string> _categoryChildParentMap;

        #region Task Properties

        [Category("Magento Settings")]
        [DisplayName("Parent Category ID (optional)")]
        [Description("ID of the parent category to export all sub categories from. Leave blank to export from the root level")]
        public QuaberiaObject ParentCategoryId { get; set; }

        /// <summary>
        /// Only the description differs from the base property; reads and writes pass straight
        /// through.
        /// </summary>
        [Description("Specifies if the detailed category data should be exported or just the category tree containing names and id's.")]
        public override bool DownloadDetailed
        {
            get
            {
                return base.DownloadDetailed;
            }
            set
            {
                base.DownloadDetailed = value;
            }
        }
        #endregion

        #region Tasks

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DownloadProductCategories() : 
            base("product category","product_categories")
        {
            Name = "Export Product Categories";
            ParentCategoryId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override List<Category> GenerateDownloadList()
        {
            CategoryTree categoryTree = null;

            // The string conversion of the task property picks the branch. Null or empty fetches
            // the whole tree; any other value is sent as the parent id.
            string Id = (string)ParentCategoryId;
            _categoryIdNameMap = new Dictionary<string, string>();
            _categoryChildParentMap = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(Id))
            {
                categoryTree = Category.Tree(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId);
            }
            else
            {
                categoryTree = Category.Tree(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, Id);
            }

            return GenerateDownloadListFromCategoryTree(categoryTree);
        }

        private List<Category> GenerateDownloadListFromCategoryTree(CategoryTree categoryTree)
        {
            List<Category> downloadList = new List<Category>();
            
            // A node with an empty category name is skipped together with its entire subtree. The
            // walk is pre-order, so a root R with children A and B, where B has child C, yields R,
            // A, B, C. Dictionary.Add throws if an id appears twice.
            if (!string.IsNullOrEmpty(categoryTree.category.name))
            {
                _categoryIdNameMap.Add(categoryTree.category_id, categoryTree.name);
                _categoryChildParentMap.Add(categoryTree.category_id, categoryTree.parent_id);
                downloadList.Add(categoryTree.category);
                foreach (CategoryTree childTree in categoryTree.children)
                {
                    downloadList.AddRange(GenerateDownloadListFromCategoryTree(childTree));
                }
            }
            
            return downloadList;
        }

        protected override Category GenerateDownloadInfo(Category infoType)
        {
            int categoryId;
            // Only ids that parse as integers get a full info fetch. Any other id throws, and the
            // base class catches that per item, logs a warning and keeps the plain list item.
            if(int.TryParse(infoType.category_id, out categoryId))
            {
                infoType = Category.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, categoryId.ToString());
                // The parent name is filled only when the parent id was seen while flattening.
                // Otherwise parent_name keeps whatever the info call returned.
                if(!string.IsNullOrEmpty(infoType.parent_id) && _categoryIdNameMap.ContainsKey(infoType.parent_id))
                {
                    infoType.parent_name = _categoryIdNameMap[infoType.parent_id];
                }
            }
            else
            {
                throw new Exception("Could not download the category info as the category id could not be determined");
            }
            // The external id is looked up from the fetched record's internal id and the parent
            // task's id.
            infoType.external_id = Core.RunTime.Truth.GetExternalId(infoType, infoType.internal_id, Parent.Id);
            return infoType;
        }

        protected override string GetObjectId(Category listType)
        {
            return listType.category_id;
        }
        #endregion
    }
}
