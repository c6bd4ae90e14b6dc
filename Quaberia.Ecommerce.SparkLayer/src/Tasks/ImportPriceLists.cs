/*
 * Creates, updates and optionally deletes SparkLayer price lists from an input file. Lists are
 * matched by slug against the lists already in SparkLayer. That list is fetched once per run on
 * first use, reused for validation, processing and deletion, and cleared in Deinitialise. A slug
 * that already exists is updated, and any other slug is created. In Replace mode,
 * integration-sourced lists whose slugs do not appear in the input are deleted after all records
 * are processed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Api;
using Quaberia.Ecommerce.SparkLayer.Model;
using Quaberia.Ecommerce.SparkLayer.Objects;

namespace Quaberia.Ecommerce.SparkLayer.Tasks
{
    [Serializable]
    [Task("Import Price Lists", "Workflow")]
    [HelpLink("sparklayer/import-price-lists.html")]
    public class ImportPriceLists : BaseSparkLayerImportTask<PriceList>
    {
        /// <summary>
        /// Loaded lazily on first use and never refreshed within a run, so lists created during the
        /// run are not added to it.
        /// </summary>
        private List<PriceList> _existingPriceLists;

        [Category("Import Settings")]
        [DisplayName("Operation")]
        [Description("'Upsert' will create new and update existing price lists. " +
                     "'Replace' will also delete price lists from SparkLayer where the source is 'integration' and they aren't present in the input file.")]
        public OperationTypeEnum Operation { get; set; }

        public ImportPriceLists()
            : base("price_lists")
        {
            Name = "Import Price Lists";
            Operation = OperationTypeEnum.Upsert;
        }

        protected override bool PreValidateRecord(PriceList record)
        {
            var valid = true;

            if (String.IsNullOrEmpty(record.Slug))
            {
                LogError(record, "Slug is a required field for a price list, but has not been specified.", "Error");
                valid = false;
            }
            else
            {
                if (_existingPriceLists == null)
                {
                    _existingPriceLists = ApiClient.PriceLists.ListPriceLists();
                }

                // Whether the slug already exists decides which fields are required. Name and
                // CurrencyCode are mandatory only when the price list will be created.
                var updateInstead = _existingPriceLists.Any(p => p.Slug == record.Slug);

                if (!updateInstead && String.IsNullOrEmpty(record.Name))
                {
                    LogError(record, "Name is a required field for a new price list, but has not been specified.", "Error");
                    valid = false;
                }

                if (!updateInstead && String.IsNullOrEmpty(record.CurrencyCode))
                {
                    LogError(record, "CurrencyCode is a required field for a new price list, but has not been specified.", "Error");
                    valid = false;
                }
                else if (!string.IsNullOrEmpty(record.CurrencyCode) && record.CurrencyCode.Length != 3)
                {
                    LogError(record, "The CurrencyCode '" + record.CurrencyCode + "' is invalid. A 3 letter ISO 4217 currency code is expected.", "Error");
                    valid = false;
                }
            }

            // An empty Source is allowed. Any other value must match one of the three names
            // exactly, including case.
            if (!String.IsNullOrEmpty(record.Source) && record.Source != "custom" && record.Source != "platform" && record.Source != "integration")
            {
                LogError(record, "The Source '" + record.Source + "' is invalid. It must be 'custom', 'platform' or 'integration'.", "Error");
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// ProcessRecord runs only after PreValidateRecord has returned true, and that requires a
        /// slug, which loads _existingPriceLists, so the cache is filled here.
        /// </summary>
        protected override PriceList ProcessRecord(PriceList record)
        {
            // Clearing the two fields before an update stops them being sent for an existing list,
            // as the inline comments note.
            if (_existingPriceLists.Any(p => p.Slug == record.Slug))
            {
                // Currency code cannot be updated
                record.CurrencyCode = null;
                // Source cannot be updated
                record.Source = null;
                return ApiClient.PriceLists.UpdatePriceList(record);
            }
            else
            {
                return ApiClient.PriceLists.CreatePriceList(record);
            }
        }

        /// <summary>
        /// Does nothing when the run was cancelled or the operation is Upsert.
        /// </summary>
        protected override void PostProcess(List<PriceList> records)
        {
            if (Operation == OperationTypeEnum.Replace && !Parent.Progress.Cancelled)
            {
                // Make list of those where source is 'integration', and are not present in input file
                var pricesListsToDelete = new List<PriceList>();

                if (_existingPriceLists == null)
                {
                    _existingPriceLists = ApiClient.PriceLists.ListPriceLists();
                }

                foreach (var existingPriceList in _existingPriceLists)
                {
                    // The input list includes records that failed validation or processing, so a
                    // slug in the input protects the existing list from deletion even if its own
                    // update failed.
                    if (existingPriceList.Source == "integration" && !records.Any(p => p.Slug == existingPriceList.Slug))
                    {
                        pricesListsToDelete.Add(existingPriceList);
                    }
                }

                // Delete those
                if (pricesListsToDelete.Count > 0)
                {
                    foreach (var priceList in pricesListsToDelete)
                    {
                        // Cancellation stops the deletions partway, and the lists already deleted
                        // stay deleted.
                        if (Parent.Progress.Cancelled)
                        {
                            return;
                        }

                        try
                        {
                            ApiClient.PriceLists.DeletePriceList(priceList.Slug);
                            Parent.Log.Info(string.Format("Deleted price list '{0}' (slug: {1}) from {2}, because the operation is '{3}' and it was not specified in the {4}.", priceList.Name, priceList.Slug, "SparkLayer", Operation, "Input File"));
                        }
                        catch (Exception ex)
                        {
                            Parent.Log.Error("Failed to delete price list '" + priceList.Name + "' (slug: " + priceList.Slug + ") from SparkLayer", ex);
                        }
                    }
                }
            }
        }

        protected override void Deinitialise()
        {
            _existingPriceLists = null;
        }
    }
}
