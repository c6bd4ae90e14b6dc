/*
 * Workflow task that reads products from Visualsoft through Client and returns them as records.
 * GetRecords picks one of three fetches from the settings: products modified since DateModified,
 * products with the given references, or all products. After any fetch, a timestamp in the
 * response replaces DateModified, so that date rolls forward from run to run. GetProductReferences
 * turns the references setting into a list, or null when it has no value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using TaskType = Quaberia.Core.Consts.TaskType;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Client;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Export Products", TaskType.Workflow)]
    [HelpLink("https://help.example/workflow/documentation/visualsoft/export-products.html")]
    public class ExportProducts : BaseVisualsoftExportTask<Product>
    {
        /// <summary>
        /// Only Modified is tested for; every other value takes the reference or fetch-all path.
        /// </summary>
        [Category("Export Settings"),
         DisplayName("Export Type"),
         Description("Used to determine which records will be exported.")]
        public ProductExportTypeEnum ProductExportType { get; set; }


        /// <summary>
        /// May hold a list value or a comma-separated string; it is not read when the export type
        /// is Modified.
        /// </summary>
        [Category("Export Settings"),
         DisplayName("Product References"),
         Description("Enter a list of references to export specific products from Visualsoft. Only takes effect when the Export Type setting is set to 'All'.")]
        public QuaberiaObject ProductReferences { get; set; }


        /// <summary>
        /// Overwritten after every fetch that returns a timestamp, whichever export type ran.
        /// </summary>
        [Category("Export Settings"),
         DisplayName("Date Modified"),
         Description("The rolling date to export modified records since.")]
        public DateTime DateModified { get; set; }

        public ExportProducts()
            : base("products")
        {
            Name = "Export Products";
            // Defaults to the rolling modified export, starting from the moment the task is built.
            ProductExportType = ProductExportTypeEnum.Modified;
            DateModified = DateTime.Now;
            // A StaticValue object with no value, so GetProductReferences returns null and all
            // products are fetched.
            ProductReferences = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Overrides the base export's record source; every branch goes through GetPaginatedData
        /// and asks for "xml".
        /// </summary>
        protected override List<Product> GetRecords()
        {
            VisualsoftResponse<ProductList> result;
            if (ProductExportType == ProductExportTypeEnum.Modified)
            {
                // The two ints are supplied by GetPaginatedData on each call and passed straight
                // to GetUpdatedProducts.
                result = GetPaginatedData(((int x, int y) => Client.GetUpdatedProducts(DateModified, "xml", x, y)));
            }
            else
            {
                List<string> productReferences = GetProductReferences();
                // Both null and an empty list fall through to fetching every product.
                if (productReferences != null && productReferences.Count > 0)
                {
                    // This overload takes the reference list itself, not the two int arguments.
                    result = GetPaginatedData(((IEnumerable<string> prodRefs) => Client.GetProducts("xml", prodRefs)), productReferences);
                }
                else
                {
                    // A null reference filter asks GetProducts for all products.
                    result = GetPaginatedData((int x, int y) => Client.GetProducts("xml", null, x, y));
                }
            }

            // With no timestamp in the response, DateModified is left as is, so the next Modified
            // run queries the same window again.
            if (result.DateTime.HasValue)
            {
                DateModified = result.DateTime.Value;
            }

            return result.Result.PRODUCTS;
        }

        /// <summary>
        /// Returns null when ProductReferences has no value; a string of only commas and spaces
        /// yields an empty list, which the caller also treats as fetch all.
        /// </summary>
        private List<string> GetProductReferences()
        {
            List<string> result = null;
            if (ProductReferences.HasValue)
            {
                if (ProductReferences.Type == QuaberiaObjectType.ListValue)
                {
                    // Uses QuaberiaObject's explicit conversion to a string list; entries are not
                    // trimmed or filtered here.
                    result = (List<string>)ProductReferences;
                }
                else
                {
                    // Any other type is cast to string; parts are trimmed and empty parts dropped,
                    // so "A, B" gives "A" and "B".
                    string requestedCodes = (string)ProductReferences;
                    result = new List<string>();
                    result.AddRange(requestedCodes.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0));
                }
            }

            return result;
        }
    }
}
