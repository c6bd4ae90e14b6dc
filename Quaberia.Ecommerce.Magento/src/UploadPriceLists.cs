/*
 * Imports tier prices into Magento from a serialized list of per-SKU price records and splits the
 * outcome into a success file and a fail file. RunInternal opens all three files, connects, and
 * builds a map from customer group code to id, starting with an "ALL GROUPS" entry. For each
 * product it checks the group of every tier with ValidateCustomerGroup. Tiers whose group equals
 * the standard price list setting update the product's base price; the rest go up in one
 * tier-price call. Both output files are written even when the run stops part way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    /// <summary>
    /// Workflow
    /// </summary>
    [Serializable]
    [Task("Import Tier Prices", "Workflow")]
    [HelpLink("magento/import-tier-prices.html")]
    public class UploadPriceLists : MagentoBase
    {
        #region FIELDS

        /// <summary>
        /// Read in RunInternal as a serialized List&lt;ProductPrice&gt;, each item carrying a SKU
        /// and its tier prices.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Receives one ProductPrice per SKU holding only the tiers that were applied; the same SKU
        /// can also appear in the fail file with its other tiers.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Receives rejected tiers, or whole items when the SKU is missing or processing threw,
        /// each with an Error attached.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// A customer group value, matched exactly against each tier's customer_group_id; matching
        /// tiers set the product's own price instead of a tier price. Empty means no tier is
        /// treated this way.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Standard Price List")]
        [Description("")]
        public QuaberiaObject StandardPriceList { get; set; }

        #endregion

        /// <summary>
        /// Default output names resolve to magento_import_tier_prices_success.xml and
        /// magento_import_tier_prices_fail.xml.
        /// </summary>
        public UploadPriceLists()
        {
            Name = "Import Tier Prices";

            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("magento_import_{0}_success.xml", "tier_prices"));
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("magento_import_{0}_fail.xml", "tier_prices"));
            this.StandardPriceList = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }


        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();

            string standardPriceList = (string)StandardPriceList;

            List<ProductPrice> successList = new List<ProductPrice>();
            List<ProductPrice> failList = new List<ProductPrice>();

            try
            {
                // All three streams are opened before connecting, so a bad path fails the run
                // through the outer catch without any upload.
                using (var inStream = InputFile.OpenRead("Input File"))
                using (var successStream = SuccessFile.OpenWrite("Success File"))
                using (var failStream = FailFile.OpenWrite("Fail File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            log.Debug(string.Format("Uploading tier prices from {0}", InputFile), LogLevelEnum.Task);

                            List<ProductPrice> prices = inStream.Deserialize<List<ProductPrice>>();

                            // get group ids
                            Dictionary<string, string> customerGroups = new Dictionary<string, string>();
                            // Seeded before the listed groups are added, so a listed group whose
                            // code is also "ALL GROUPS", or two groups sharing a code, makes Add
                            // throw. The inner catch then ends the run as ConnectionFailed.
                            customerGroups.Add("ALL GROUPS", "32000");


                            log.Debug("Listing customer groups", LogLevelEnum.Task);

                            var groups = CustomerGroup.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId);

                            foreach (var grp in groups)
                            {
                                customerGroups.Add(grp.customer_group_code, grp.customer_group_id);
                            }

                            // update the in-count
                            InCount = prices.Count;

                            // calculate the progress update factor
                            float factor = (float)InCount;

                            // Post-incremented after each item, so with 4 items the updates are 0,
                            // 25, 50 and 75; progress.Complete then finishes the bar. An empty
                            // list skips the loop, so factor is never used as a zero divisor.
                            int i = 0;

                            foreach (var itemPrice in prices)
                            {
                                // Breaking leaves the remaining items out of both output files.
                                if (progress.Cancelled)
                                    break;

                                try
                                {
                                    List<ProductTierPrice> tierPrices = new List<Objects.ProductTierPrice>();
                                    ProductPrice successPrice = new ProductPrice { sku = itemPrice.sku };
                                    ProductPrice failPrice = new ProductPrice { sku = itemPrice.sku };

                                    int productId;

                                    // Supplies the Magento product id needed by both update calls
                                    // below.
                                    if (ProductHelper.ProductExists(itemPrice.sku, Site, out productId))
                                    {
                                        foreach (var tierPrice in itemPrice.prices)
                                        {
                                            // Must run before the standard-price check below,
                                            // because it may rewrite customer_group_id from a
                                            // group code to its id.
                                            if (!ValidateCustomerGroup(tierPrice, customerGroups, standardPriceList))
                                            {
                                                string err = string.Format("Customer group {0} not found for product with SKU {1}", tierPrice.customer_group_id, itemPrice.sku);
                                                log.Error(err);
                                                tierPrice.Errors.Add(new Error("Customer Group", err));
                                                failPrice.prices.Add(tierPrice);
                                                continue;
                                            }

                                            // update the standard price (ALL GROUPS)
                                            // in magento 2.0 tier prices no longer contain pricing for the ALL GROUPS. As a
                                            // result of this we need to set the primary price record.
                                            if (!string.IsNullOrEmpty(standardPriceList) && tierPrice.customer_group_id == standardPriceList)
                                            {
                                                // Only the price is sent for this product. Each
                                                // standard-list tier makes its own call, so if
                                                // several match, the last one processed sets the
                                                // price.
                                                bool updated = Product.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, productId, new Product { price = tierPrice.price });

                                                if (updated)
                                                {
                                                    successPrice.prices.Add(tierPrice);
                                                    log.Debug(string.Format("Updated the standard price for product with SKU {0}", itemPrice.sku), LogLevelEnum.Task);
                                                }
                                                else
                                                {
                                                    string err = string.Format("Failed to update standard price for product with SKU {0}", itemPrice.sku);
                                                    log.Error(err);
                                                    tierPrice.Errors.Add(new Error("Upload error", err));
                                                    failPrice.prices.Add(tierPrice);
                                                }

                                                continue;
                                            }

                                            // set the website
                                            tierPrice.website = tierPrice.website ?? string.Empty;

                                            // update the price tiers
                                            // by default set the tier's customer group to general
                                            if (string.IsNullOrEmpty(tierPrice.customer_group_id))
                                            {
                                                // Empty ids passed validation, and this gives them
                                                // the id that the map pairs with "ALL GROUPS".
                                                tierPrice.customer_group_id = "32000";
                                            }

                                            // Copies the tier into a new object, so Errors added
                                            // on failure go on these copies rather than on the
                                            // input tiers.
                                            tierPrices.Add(new ProductTierPrice { customer_group_id = tierPrice.customer_group_id, price = tierPrice.price, qty = tierPrice.qty, website = tierPrice.website });
                                        }

                                        if (tierPrices.Count > 0)
                                        {
                                            // All valid non-standard tiers for the SKU go up in a
                                            // single call, so they succeed or fail together.
                                            bool updated = ProductTierPrice.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, productId, tierPrices.ToArray());

                                            if (updated)
                                            {
                                                successPrice.prices.AddRange(tierPrices);
                                                log.Debug(string.Format("Updated {0} tier prices for product with SKU {1}", tierPrices.Count, itemPrice.sku), LogLevelEnum.Task);
                                            }
                                            else
                                            {
                                                string err = string.Format("Failed to update tier prices for product with SKU {0}", itemPrice.sku);
                                                log.Error(err);

                                                foreach (var tierPrice in tierPrices)
                                                {
                                                    tierPrice.Errors.Add(new Error("Upload error", err));
                                                }

                                                failPrice.prices.AddRange(tierPrices);
                                            }
                                        }

                                        // Adding only non-empty halves keeps SKUs with nothing
                                        // applied out of the success file, and clean SKUs out of
                                        // the fail file.
                                        if (successPrice.prices.Count > 0)
                                            successList.Add(successPrice);

                                        if (failPrice.prices.Count > 0)
                                            failList.Add(failPrice);
                                    }
                                    else
                                    {
                                        string err = string.Format("Product with SKU {0} does not exist", itemPrice.sku);
                                        log.Error(err);
                                        itemPrice.Errors.Add(new Error("Product not found", err));
                                        // The whole input item, with every tier, is reported as
                                        // failed.
                                        failList.Add(itemPrice);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string msg = string.Format("Unable to set prices for SKU {0}", itemPrice.sku);
                                    // An exception mid-item discards successPrice, so a standard
                                    // price already updated for this SKU is reported only as part
                                    // of the failed item.
                                    log.Error(new Exception(msg, ex));
                                    itemPrice.Errors.Add(new Error("Upload error", msg));
                                    failList.Add(itemPrice);
                                }

                                progress.Update(Convert.ToInt32((i++ / factor) * 100f));
                            }

                            if (progress.Cancelled)
                                LastResult = ResultCode.Cancelled;
                            else
                                LastResult = ResultCode.Success;

                            // Returned only when the loop finished or was cancelled; on connection
                            // or other failures output stays the empty object created at the
                            // start.
                            output = SuccessFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        // Any exception here, including deserialization or group listing errors,
                        // is reported as ConnectionFailed, and the partial lists below are still
                        // written.
                        LastResult = ResultCode.ConnectionFailed;
                    }

                    // Placed after the inner catch so whatever was collected before a failure or
                    // cancel is still saved.
                    successStream.Serialize(successList);
                    failStream.Serialize(failList);

                    OutCount = successList.Count;
                    ErrorCount = failList.Count;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Reached when a file cannot be opened or when writing the results throws.
                LastResult = ResultCode.ConnectionFailed;
            }

            progress.Complete();
            return output;
        }

        /// <summary>
        /// Accepts a tier when its group equals the standard list value, is empty, or is a known
        /// group id, in that order. Failing those, it accepts a known group code and replaces it in
        /// place with that group's id, e.g. a code mapped to "5" becomes "5". A value that is both
        /// an id and a code is kept as an id.
        /// </summary>
        private bool ValidateCustomerGroup(ProductTierPrice tierPrice, Dictionary<string, string> customerGroups, string standardPriceList)
        {
            bool valid = false;

            // IF price tier is standard skip to the next price tier
            if (tierPrice.customer_group_id == standardPriceList)
            {
                valid = true;
            }

            // customer group ids are valid
            if (!valid && (string.IsNullOrEmpty(tierPrice.customer_group_id) || customerGroups.ContainsValue(tierPrice.customer_group_id)))
            {
                valid = true;
            }

            // customer group Name is valid
            if (!valid && customerGroups.ContainsKey(tierPrice.customer_group_id))
            {
                tierPrice.customer_group_id = customerGroups[tierPrice.customer_group_id];
                valid = true;
            }

            return valid;
        }
    }
}
