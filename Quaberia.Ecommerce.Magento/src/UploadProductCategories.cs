/*
 * Imports categories by matching each record against a cached copy of the remote category tree.
 * The match is then updated, or a new category is created, and the category is moved when its
 * requested parent differs. TaskValidation fetches the full tree into two id-keyed maps, one for
 * names and one for parent ids. CategoryExists reads these maps, and UploadRecord keeps them
 * current after each change, so later records can match earlier ones. Both maps gain the same keys
 * together, which lets lookups index one map with a key taken from the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.OptionProviders;

namespace Quaberia.Ecommerce.Magento
{
    [HelpLink("magento/import-products-categories.html")]
    [Task("Import Product Categories", "Workflow")]
    [Serializable]
    public class UploadProductCategories : UploadBase<Category>
    {
        protected Dictionary<string, string> _categoryIdNameMap;
        protected Dictionary<string, string> _categoryChildParentMap;

        #region Tasks

        public UploadProductCategories() :
            base("product_categories")
        {
            Name = "Import Product Categories";
            PreventReprocessing = false;
        }

        protected override bool TaskValidation(List<Category> uploadRecordList, out string message)
        {
            bool isValid = false;
            message = string.Empty;
            try
            {
                // UploadRecord reads these maps, so it depends on this having run. A failed tree
                // fetch becomes the validation message rather than an exception.
                _categoryIdNameMap = new Dictionary<string, string>();
                _categoryChildParentMap = new Dictionary<string, string>();
                CategoryTree categoryTree = Category.Tree(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId);
                GenerateCategoryCacheFromCategoryTree(categoryTree);
                isValid = true;
            }
            catch (Exception ex)
            {
                message = string.Format("An error occurred while attempting to retrieve the current product categories from the Magento site : {0}", ex.Message);
                isValid = false;
            }
            return isValid;
        }

        private void GenerateCategoryCacheFromCategoryTree(CategoryTree categoryTree)
        {
            // Uses the same pre-order walk as the export: an empty-named node is left out along
            // with its children, and a repeated id makes Dictionary.Add throw, which
            // TaskValidation turns into its message.
            if (!string.IsNullOrEmpty(categoryTree.category.name))
            {
                _categoryIdNameMap.Add(categoryTree.category_id, categoryTree.name);
                _categoryChildParentMap.Add(categoryTree.category_id, categoryTree.parent_id);
                foreach (CategoryTree childTree in categoryTree.children)
                {
                    GenerateCategoryCacheFromCategoryTree(childTree);
                }
            }
        }

        protected override bool UploadRecord(Category record)
        {
            bool success = false;
            int parentId, categoryId;

            // CategoryExists also returns the parent id to create under or compare against; it is
            // 2 when no parent was resolved.
            if (CategoryExists(record, out parentId, out categoryId))
            {
                try
                {
                    success = Category.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, categoryId.ToString(), record);
                    // The matched id is written back, so a record matched by name carries its id
                    // afterwards.
                    record.category_id = categoryId.ToString();
                    _categoryIdNameMap[categoryId.ToString()] = record.name;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("An error occurred while attempting to update the product category with id '{0}' and name '{1}' : {2}",
                        record.category_id, record.name, ex.Message),
                        ex);
                }
            }
            else
            {
                try
                {
                    // The category is created under the resolved parentId, but the parent map
                    // stores record.parent_id as given. The move step below reconciles the two
                    // when they differ.
                    record.category_id = Category.Create(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, parentId.ToString(), record);
                    _categoryIdNameMap.Add(record.category_id, record.name);
                    _categoryChildParentMap.Add(record.category_id, record.parent_id);
                    success = true;
                }
                catch (Exception ex)
                {
                    success = false;
                    throw new Exception(string.Format("An error occurred while attempting to create the product category with name '{0}' : {1}", 
                        record.name, ex.Message),
                        ex);
                }
            }

            // Example: a record with parent_id 5 and a name not found under 5 is created under the
            // default 2. Because the trimmed "5" differs from "2", it is then moved, and parentId
            // becomes 5.
            if (success && record.parent_id != null && 
                record.parent_id.Trim() != parentId.ToString())
            {
                //Catch error on move category so that we can to update the internal id for cross referencing
                try
                {
                    if (!Category.Move(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, record.category_id, record.parent_id))
                    {
                        throw new Exception("The call to catalog_category.move returned false");
                    }

                    //Update parent id in the map
                    _categoryChildParentMap[record.category_id] = record.parent_id;
                    // A non-numeric parent_id leaves parentId at 0 here.
                    int.TryParse(record.parent_id, out parentId);
                }
                catch (Exception ex)
                {
                    string message = string.Format("An error occurred while attempting to set the parent category id from '{0}' to '{1}' on category with id '{2}' and name '{3}'  : {4}",
                        parentId.ToString(), record.parent_id.ToString(), categoryId.ToString(), record.name, ex.Message);
                    // A failed move only adds a warning to the record, which still counts as
                    // uploaded with the id it was created or updated under.
                    record.Errors.Add(new Error("Import Warning", message));
                }
            }
            if (success)
            {
                // The parent fields end up as the parent the category sits under: the moved-to id
                // after a successful move, otherwise the resolved parentId, with the name taken
                // from the cache.
                record.parent_id = parentId.ToString();
                record.parent_name = _categoryIdNameMap[record.parent_id];
            }

            return success;
        }

        private bool CategoryExists(Category category, out int parentId, out int categoryId)
        {
            bool categoryExists = false;
            parentId = 2; //Parent category id if not specified

            categoryId = 0; //Category id if not found
            // An explicit id takes precedence over everything else. It matches only if the cache
            // holds it, and an unknown id leads to creation under 2 without any name matching.
            if (!string.IsNullOrEmpty(category.category_id))
            {
                if (_categoryIdNameMap.ContainsKey(category.category_id))
                { //Category has an id that matches an existing record
                    int.TryParse(category.category_id, out categoryId);
                    int.TryParse(_categoryChildParentMap[category.category_id], out parentId);
                    categoryExists = true;
                }
            }
            else if (!string.IsNullOrEmpty(category.name))
            { //Match category names and parent names if required
                if (!string.IsNullOrEmpty(category.parent_id))
                {
                    // A parent id of "1" is accepted even when absent from the name map. The
                    // search looks for the same name among that parent's cached children, and when
                    // nothing matches, parentId stays 2.
                    if (category.parent_id == "1" || _categoryIdNameMap.ContainsKey(category.parent_id))
                    {
                        foreach (KeyValuePair<string, string> id in _categoryChildParentMap.Where(p => p.Value == category.parent_id))
                        {
                            if (_categoryIdNameMap.ContainsKey(id.Key) && _categoryIdNameMap[id.Key] == category.name)
                            {
                                int.TryParse(id.Key, out categoryId);
                                int.TryParse(category.parent_id, out parentId);
                                categoryExists = true;
                                break;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(category.parent_name))
                {
                    if (_categoryIdNameMap.ContainsValue(category.parent_name))
                    {
                        // Every category bearing the parent name is tried. The break leaves only
                        // the inner loop, so a match under a later parent with the same name
                        // replaces an earlier one.
                        foreach (KeyValuePair<string, string> idName in _categoryIdNameMap.Where(p => p.Value == category.parent_name))
                        {
                            foreach (KeyValuePair<string, string> id in _categoryChildParentMap.Where(p => p.Value == idName.Key))
                            {
                                if (_categoryIdNameMap[id.Key] == category.name)
                                {
                                    int.TryParse(id.Key, out categoryId);
                                    int.TryParse(idName.Key, out parentId);
                                    categoryExists = true;
                                    break;
                                }
                            }
                        }
                        if (!categoryExists)
                        {
                            // With no match, parent_id becomes the first id bearing that name, so
                            // UploadRecord creates under 2 and then moves the category there. A
                            // parent name missing from the cache leaves parent_id empty, and no
                            // move follows.
                            category.parent_id = _categoryIdNameMap.FirstOrDefault(p => p.Value == category.parent_name).Key;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(category.parent_name))
                {
                    // Reached when neither parent_id nor parent_name is set. The name is searched
                    // among the children of category 1, and a match sets parentId to 1.
                    foreach (KeyValuePair<string, string> id in _categoryChildParentMap.Where(p => p.Value == "1"))
                    {
                        if (_categoryIdNameMap[id.Key] == category.name)
                        {
                            int.TryParse(id.Key, out categoryId);
                            int.TryParse("1", out parentId);
                            categoryExists = true;
                            break;
                        }
                    }
                }
            }

            return categoryExists;
        }

        #endregion
    }
}
