/*
 * Sets the prices for each product, identified by SKU, across one or more price lists.
 * PreValidateRecord normalises each record's Operation to "Upsert" or "Replace" and checks the
 * SKU, the price list slugs and the price entries. For an Upsert with prices, ProcessRecord
 * fetches the product's current pricing and merges the new entries into it, matching on quantity.
 * For a Replace, the pricing is sent as given. Either way, the pricing from the update response
 * replaces the record's pricing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.SparkLayer.Model;

namespace Quaberia.Ecommerce.SparkLayer.Tasks
{
    [Serializable]
    [Task("Import Product Pricing", "Workflow")]
    [HelpLink("sparklayer/import-product-pricing.html")]
    public class ImportProductPricing : BaseSparkLayerImportTask<ProductPricing>
    {
        private const string UpsertOperation = "Upsert";
        private const string ReplaceOperation = "Replace";

        public ImportProductPricing()
            : base("product_pricing")
        {
            Name = "Import Product Pricing";
        }

        protected override bool PreValidateRecord(ProductPricing record)
        {
            var valid = true;

            if (String.IsNullOrEmpty(record.Sku))
            {
                LogError(record, "Sku is a required field for product pricing, but has not been specified.", "Error");
                valid = false;
            }

            // An empty Operation defaults to Upsert. Other values are trimmed and compared
            // ignoring case, so " replace " is stored as "Replace" and ProcessRecord can compare
            // exactly.
            if (String.IsNullOrEmpty(record.Operation))
            {
                record.Operation = UpsertOperation;
            }
            else if (record.Operation.Trim().Equals(UpsertOperation, StringComparison.OrdinalIgnoreCase))
            {
                record.Operation = UpsertOperation;
            }
            else if (record.Operation.Trim().Equals(ReplaceOperation, StringComparison.OrdinalIgnoreCase))
            {
                record.Operation = ReplaceOperation;
            }
            else
            {
                LogError(record, "The Operation '" + record.Operation + "' is invalid.", "Error");
                valid = false;
            }

            if (record.Pricing == null || record.Pricing.Count == 0)
            {
                LogError(record, "No Pricing has been specified.", "Error");
                valid = false;
            }
            else
            {
                if (!record.Pricing.All(p => !String.IsNullOrEmpty(p.PriceListSlug)))
                {
                    LogError(record, "A PriceListSlug must be specified for each price list.", "Error");
                    valid = false;
                }

                // A price list with no entries passes, but every entry in a non-empty list must
                // carry a Price.
                if (!record.Pricing.All(p => p.Prices == null || p.Prices.Count == 0 || p.Prices.All(pe => pe.Price.HasValue)))
                {
                    LogError(record, "A Price must be specified for each price entry.", "Error");
                    valid = false;
                }
            }

            return valid;
        }

        protected override ProductPricing ProcessRecord(ProductPricing record)
        {
            if (record.Operation == UpsertOperation)
            {
                // When no price list carries entries, the existing pricing is not fetched and the
                // record is sent unchanged.
                if (record.Pricing.Any(p => p.Prices != null && p.Prices.Count > 0))
                {
                    // Upsert (partial update)
                    var existingPricing = ApiClient.Pricing.GetProductPricingBySku(record.Sku);

                    foreach (var newPriceListPricing in record.Pricing)
                    {
                        if (newPriceListPricing.Prices != null && newPriceListPricing.Prices.Count > 0)
                        {
                            // Price lists the product is not yet in have nothing to merge with and
                            // are sent with only their new entries.
                            var existingPriceListPricing = existingPricing.FirstOrDefault(p => p.PriceListSlug == newPriceListPricing.PriceListSlug);

                            if (existingPriceListPricing != null)
                            {
                                newPriceListPricing.Prices = MergeNewPricingIntoExisting(newPriceListPricing.Prices, existingPriceListPricing.Prices);
                            }
                        }
                    }
                }
            }

            record.Pricing = ApiClient.Pricing.UpdateProductPricingBySku(record.Sku, record.Pricing);

            return record;
        }

        /// <summary>
        /// Starts from a copy of the existing entries and matches each new entry by Quantity,
        /// treating a missing quantity as 1. A match is overwritten, and an unmatched entry is
        /// appended. For example, existing quantities 1 and 10 with new entries for no quantity and
        /// 5 give 1 (replaced), 10 and 5. When two new entries share a quantity, the later one
        /// wins.
        /// </summary>
        private List<PriceEntry> MergeNewPricingIntoExisting(List<PriceEntry> newPriceListPricing, List<PriceEntry> existingPriceListPricing)
        {
            var result = new List<PriceEntry>(existingPriceListPricing);

            foreach (var newPriceEntry in newPriceListPricing)
            {
                var index = result.FindIndex(p => p.Quantity == (newPriceEntry.Quantity ?? 1));

                if (index >= 0)
                {
                    result[index] = newPriceEntry;
                }
                else
                {
                    result.Add(newPriceEntry);
                }
            }

            return result;
        }

        /// <summary>
        /// The SKU is preferred because it is required for product pricing. The base identifier is
        /// used only when the SKU is missing.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(ProductPricing record)
        {
            if (!string.IsNullOrEmpty(record.Sku))
            {
                return "product pricing for SKU '" + record.Sku + "'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
