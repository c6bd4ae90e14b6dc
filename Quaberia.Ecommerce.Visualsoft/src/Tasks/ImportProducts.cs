/*
 * Workflow task that imports products into Visualsoft. ProcessRecords first checks that each
 * product and each of its sub-products has a REFERENCE, and moves any that fail out of the list
 * into FailRecords. The remaining products go to Client.SubmitProducts in a single call. Warnings
 * and errors from the response are logged, and the Success flag decides whether the whole
 * remaining batch counts as succeeded or failed.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using TaskType = Quaberia.Core.Consts.TaskType;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Interfaces;
using Quaberia.Ecommerce.Visualsoft.Objects;
using Error = Quaberia.Ecommerce.Visualsoft.Client.Error;
using Warning = Quaberia.Ecommerce.Visualsoft.Client.Warning;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    [Task("Import Products", TaskType.Workflow)]
    [HelpLink("https://help.example/workflow/documentation/visualsoft/import-products.html")]
    public class ImportProducts : BaseVisualsoftImportTask<ProductList, Product>
    {
        public ImportProducts()
            : base("products")
        {
            Name = "Import Products";
        }

        protected override void ProcessRecords(List<Product> records)
        {
            // Index loop because rejected items are removed in place: i only advances when a
            // product is kept. For [A, no-ref, B], i goes 0 to 1, no-ref is removed and B moves to
            // index 1, where it is checked without i moving.
            int i = 0;
            while (i < records.Count)
            {
                Product product = records[i];
                if (string.IsNullOrEmpty(product.REFERENCE))
                {
                    LogError(product, "REFERENCE is required to create/update a product");
                    FailRecords.Add(product);
                    // Changes the caller's list, so rejected products are not submitted.
                    records.RemoveAt(i);
                }
                else if (product.SUBPRODUCTS != null && product.SUBPRODUCTS.Any(p => string.IsNullOrEmpty(p.REFERENCE)))
                {
                    LogError(product, "REFERENCE is required to create/update sub products");
                    FailRecords.Add(product);
                    records.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // Also reached for an empty input list; no submit call is made.
            if (records.Count == 0)
            {
                LastResult = ResultCode.Fail;
            }
            else if (!Parent.Progress.Cancelled)
            {
                var submitProductsResult = Client.SubmitProducts(records);

                if (submitProductsResult.Warnings != null)
                {
                    foreach (Warning warning in submitProductsResult.Warnings)
                    {
                        Parent.Log.Warning(warning.Message);
                    }
                }

                if (submitProductsResult.Errors != null && submitProductsResult.Errors.Count > 0)
                {
                    foreach (Error error in submitProductsResult.Errors)
                    {
                        Parent.Log.Error(error.Message);
                    }
                }

                // Only an explicit false Success fails the batch; a null Result counts as success,
                // and logged errors alone do not change the outcome.
                if (submitProductsResult.Result == null || submitProductsResult.Result.Success != false)
                {
                    SuccessRecords.AddRange(records);
                }
                else
                {
                    FailRecords.AddRange(records);
                }
            }
        }

        /// <summary>
        /// Gives messages like "product with reference 'ABC'"; without a reference, the base
        /// identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Product record)
        {
            if (!string.IsNullOrEmpty(record.REFERENCE))
            {
                return $"product with reference '{record.REFERENCE}'";
            }
            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
