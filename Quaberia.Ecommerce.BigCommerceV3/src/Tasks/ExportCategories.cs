/*
 * Builds the category export request for the v3 catalog categories resource. The base export task
 * supplies the rest and calls the AddParameters and GetResource overrides. Each filter setting
 * becomes a query parameter only when it holds a value, so an unset filter puts no limit on the
 * results. The Id and Parent Id settings may be comma-separated text or a list, and
 * GetCategoryIdList turns either one into a comma-joined list of integers.
 */
using Quaberia.Core.Attributes;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using RestSharp;
using System.Linq;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Task("Export Categories", "Workflow")]
    [HelpLink("")]
    public class ExportCategories : BaseExportTask<Category, ApiResponseV3Array<Category>>
    {
        #region Attributes
        [Category("Category Settings")]
        [DisplayName("Id")]
        [Description("Filter results by a comma-seperated list of category IDs.")]
        public QuaberiaObject CategoryId { get; set; }

        [Category("Category Settings")]
        [DisplayName("Name")]
        [Description("Filter items by name.")]
        public QuaberiaObject CategoryName { get; set; }

        [Category("Category Settings")]
        [DisplayName("Parent Id")]
        [Description("Filter items by parent_id. If the category is a child or sub category it can be filtered with the parent_id.")]
        public QuaberiaObject CategoryParentId { get; set; }

        [Category("Category Settings")]
        [DisplayName("Page Title")]
        [Description("Filter items by page_title.")]
        public QuaberiaObject CategoryPageTitle { get; set; }

        [Category("Category Settings")]
        [DisplayName("Keywords")]
        [Description("Filter items by keywords. eg. new, towel, bath")]
        public QuaberiaObject CategoryMetaKeywords { get; set; }

        [Category("Category Settings")]
        [DisplayName("Is Visible")]
        [Description("Filter items by if visible on the storefront.")]
        public bool? CategoryIsVisible { get; set; }

        #endregion
        /// <summary>
        /// Each text filter starts as an empty static value, so AddParameters can test HasValue
        /// without a null check. CategoryIsVisible starts as null, which means no visibility
        /// filter.
        /// </summary>
        public ExportCategories() : base()
        {
            Name = "Export Categories";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_categories.xml");
            CategoryId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CategoryName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CategoryParentId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CategoryPageTitle = new QuaberiaObject(QuaberiaObjectType.StaticValue);


            CategoryMetaKeywords = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Only filters that hold a value add a parameter. The two ID filters use the ":in" form,
        /// which takes a comma-joined list of IDs, while the other text filters send their value
        /// unchanged.
        /// </summary>
        protected override void AddParameters(List<Parameter> parameters)
        {
            if (CategoryId.HasValue)
            {
                parameters.Add(new QueryParameter("id:in", GetCategoryIdList(CategoryId)));
            }
            if (CategoryName.HasValue)
            {
                string categoryName = (string)CategoryName;
                parameters.Add(new QueryParameter("name", categoryName));
            }
            if (CategoryParentId.HasValue)
            {
                parameters.Add(new QueryParameter("parent_id:in", GetCategoryIdList(CategoryParentId)));
            }
            if (CategoryPageTitle.HasValue)
            {
                string pageTitle = (string)CategoryPageTitle;
                parameters.Add(new QueryParameter("page_title", pageTitle));
            }
            if (CategoryMetaKeywords.HasValue)
            {
                string keywords = (string)CategoryMetaKeywords;
                parameters.Add(new QueryParameter("search_keywords", keywords));
            }
            if (CategoryIsVisible.HasValue)
            {
                // bool.ToString gives "True" or "False", and lowercasing turns it into "true" or
                // "false" for the query string.
                parameters.Add(new QueryParameter("is_visible", CategoryIsVisible.Value.ToString().ToLower()));
            }
        }

        protected override string GetResource()
        {
            return "v3/catalog/categories";
        }

        /// <summary>
        /// Returns the parsed IDs joined by commas, or an empty string when none parse. Entries
        /// that fail to parse are logged and dropped rather than stopping the export.
        /// </summary>
        private string GetCategoryIdList(QuaberiaObject quaberiaObject)
        {
            string result = "";

            List<int> ids = new List<int>();
            List<string> rawIds = new List<string>();

            switch (quaberiaObject.Type)
            {
                case QuaberiaObjectType.StaticValue:
                    // Text is split on commas only. For "3, 7,x", " 7" still parses because
                    // int.TryParse allows surrounding whitespace by default, while "x" is logged,
                    // so the result is "3,7".
                    rawIds = ((string)quaberiaObject).Split(',').ToList();
                    break;
                case QuaberiaObjectType.ListValue:
                    rawIds = new List<string>((List<string>)quaberiaObject);
                    break;
                // Any other value type is logged and leaves rawIds empty, so the method returns an
                // empty string.
                default:
                    _log.Error("The Category Id task setting must be a type of either text/script or list.");
                    break;
            }

            foreach (string rawId in rawIds)
            {
                int id;
                if (int.TryParse(rawId, out id))
                {
                    ids.Add(id);
                }
                else
                {
                    _log.Error("The Category Id '" + rawId + "' could not be parsed. Please provide a valid integer and run the task again.");
                }
            }

            // With no valid IDs the result stays "", because joining an empty list is skipped.
            if (ids.Count > 0)
            {
                result = string.Join(",", ids);
            }


            return result;
        }
    }
}
