/*
 * Imports customer group prices onto existing Magento products matched by SKU. Initialise resolves
 * the standard price list and loads the customer groups into a code-to-id map. UploadRecord
 * validates each incoming group price against that map. It diverts the standard list's price to
 * the product's base price, and merges the remaining prices with the product's current group
 * prices before a single update. DeInitialise drops the per-run state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task("Import Group Prices", "Workflow")]
    [HelpLink("magento/import-group-prices.html")]
    public class UploadGroupPrices : UploadBase<Product>
    {
        #region Properties

        #region Import Settings
        
        /// <summary>
        /// When set, a group price for this customer group updates the product's base price rather
        /// than being stored as a group price.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Standard Price List")]
        [Description("If specified all customers without a group id will be assigned to this group on Magento.")]
        public QuaberiaObject StandardPriceList { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Maps customer group code to group id for the current run; built in Initialise and
        /// cleared in DeInitialise.
        /// </summary>
        private Dictionary<string, string> _customerGroups;
        private string _workingStandardPriceList;

        #endregion

        #endregion

        #region Constructors

        public UploadGroupPrices()
            : base("group_prices")
        {
            Name = "Import Group Prices";

            PreventReprocessing = false;

            StandardPriceList = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        #region Methods

        protected override void Initialise()
        {
            // Resolved once per run, so every record compares against the same value.
            _workingStandardPriceList = StandardPriceList.GetObjectValue(true, true);

            // populate customer group dictionary for reference during import

            _customerGroups = new Dictionary<string, string>();

            // Seeded so an ALL GROUPS code resolves to the same id that UploadRecord assigns to
            // prices with no customer group.
            _customerGroups.Add("ALL GROUPS", "32000");

            Parent.Log.Debug("Listing customer groups");

            foreach (CustomerGroup down in CustomerGroup.List(
                Site.Url,
                Site.KeepAlive,
                Site.HttpAuthUser,
                Site.HttpAuthPassword,
                Site.SessionId))
            {
                // Dictionary.Add throws on a repeated code, and because Initialise runs outside
                // the per-record handling, that exception ends the whole run.
                _customerGroups.Add(down.customer_group_code, down.customer_group_id);
            }
        }

        protected override bool UploadRecord(Product product)
        {
            bool success = false;

            try
            {
                // A product with no group prices fails with a Validation error before Magento is
                // contacted for it.
                if (product.group_price == null || product.group_price.Length == 0)
                {
                    string message = string.Format("Skipping product, no group prices specified: {0}", product.sku);
                    Parent.Log.Warning(message);
                    product.Errors.Add(new Objects.Error("Validation", message));
                    return false;
                }

                List<ProductGroupPrice> newPrices = new List<ProductGroupPrice>();
                int productId;

                if (ProductHelper.ProductExists(product.sku, Site, out productId))
                {
                    foreach (ProductGroupPrice groupPrice in product.group_price)
                    {
                        // Validation may rewrite cust_group from a code to its id, so the
                        // comparisons below see the id.
                        if (ValidateCustomerGroup(groupPrice, _customerGroups, _workingStandardPriceList))
                        {
                            if (!string.IsNullOrEmpty(_workingStandardPriceList) && groupPrice.cust_group == _workingStandardPriceList)
                            {
                                // This price goes to the product's base price and is not added to
                                // newPrices; a failed update is only logged and does not fail the
                                // record.
                                if (Product.Update(
                                Site.Url,
                                Site.KeepAlive,
                                Site.HttpAuthUser,
                                Site.HttpAuthPassword,
                                Site.SessionId,
                                productId,
                                new Product() { price = groupPrice.price }))
                                {
                                    Parent.Log.Debug(string.Format("Updated the standard price for product with SKU {0}", product.sku));
                                }
                                else
                                {
                                    Parent.Log.Error(string.Format("Failed to updated the standard price for product with SKU {0}", product.sku));
                                }
                            }
                            else
                            {
                                // A null website_id becomes an empty string, so the match against
                                // existing prices below compares strings.
                                groupPrice.website_id = groupPrice.website_id ?? string.Empty;

                                if (string.IsNullOrEmpty(groupPrice.cust_group))
                                {
                                    // A missing or empty group falls back to the same id seeded
                                    // for ALL GROUPS.
                                    groupPrice.cust_group = "32000";
                                }

                                newPrices.Add(groupPrice);
                            }
                        }
                        else
                        {
                            // An unknown group is dropped with a warning; the record can still
                            // succeed with its other prices.
                            Parent.Log.Warning(string.Format("Customer group {0} not found for product with SKU {1}", 
                                groupPrice.cust_group,
                                product.sku));
                        }
                    }

                    // Existing prices are read so the update keeps the ones the input does not
                    // mention.
                    Product existingProduct = Product.Info(
                        Site.Url,
                        Site.KeepAlive,
                        Site.HttpAuthUser,
                        Site.HttpAuthPassword,
                        Site.SessionId,
                        productId);

                    // Each existing price whose all_groups, cust_group and website_id do not all
                    // match an incoming price is kept. For example, existing prices for groups 1
                    // and 2 plus an incoming price for group 1 on the same website yield the
                    // incoming group 1 price and the existing group 2 price.
                    foreach (ProductGroupPrice groupPrice in existingProduct.group_price)
                    {
                        bool isNew = true;

                        foreach (ProductGroupPrice newPrice in newPrices)
                        {
                            if (newPrice.all_groups == groupPrice.all_groups
                                && newPrice.cust_group == groupPrice.cust_group
                                && newPrice.website_id == groupPrice.website_id)
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (isNew)
                            newPrices.Add(groupPrice);
                    }

                    if (newPrices.Count > 0)
                    {
                        // The incoming product object itself is sent, so any other fields it
                        // carries are updated alongside the merged prices.
                        product.group_price = newPrices.ToArray();

                        if (Product.Update(
                            Site.Url,
                            Site.KeepAlive,
                            Site.HttpAuthUser,
                            Site.HttpAuthPassword,
                            Site.SessionId,
                            productId,
                            product))
                        {
                            Parent.Log.Debug(string.Format("Updated {0} group prices for product with SKU {1}", newPrices.Count, product.sku));
                            success = true;
                        }
                        else
                        {
                            string message = string.Format("Failed to update group prices for product with SKU {0}", product.sku);
                            Parent.Log.Error(message);
                            product.Errors.Add(new Objects.Error("Upload error", message));
                        }
                    }
                    else
                    {
                        // With nothing to send, for example only a standard-list price and no
                        // existing group prices, the record still counts as a success.
                        success = true;
                    }
                }
                else
                {
                    // An unknown SKU fails the record with a Validation error.
                    string message = string.Format("Product with SKU {0} does not exist", product.sku);
                    Parent.Log.Error(message);
                    product.Errors.Add(new Objects.Error("Validation", message));
                }
            }
            catch (Exception ex)
            {
                // The wrapped exception adds the SKU for the log, while the record's error keeps
                // only the original message.
                Exception exception = new Exception(string.Format("Unable to set prices for SKU {0}", product.sku), ex);
                Parent.Log.Error(exception);
                product.Errors.Add(new Objects.Error("Error", exception.InnerException.Message));
            }

            return success;
        }

        /// <summary>
        /// A group is valid if it is missing, equals the standard list, is a known id, or is a known code. A
        /// code is swapped for its id in place. The order matters, because a value that is both an
        /// id and a code stays as is.
        /// </summary>
        private bool ValidateCustomerGroup(
            ProductGroupPrice groupPrice, 
            Dictionary<string, string> customerGroups, 
            string standardPriceList)
        {
            bool isValid = false;

            if (groupPrice.cust_group == null || groupPrice.cust_group == standardPriceList)
            {
                isValid = true;
            }

            if (!isValid && customerGroups.ContainsValue(groupPrice.cust_group))
            {
                isValid = true;
            }

            if (!isValid && customerGroups.ContainsKey(groupPrice.cust_group))
            {
                // For example, cust_group "ALL GROUPS" becomes "32000" through the seeded entry.
                groupPrice.cust_group = customerGroups[groupPrice.cust_group];
                isValid = true;
            }

            return isValid;
        }

        protected override void DeInitialise()
        {
            // Both fields are dropped after the loop; Initialise rebuilds them at the start of the
            // next run.
            _customerGroups = null;
            _workingStandardPriceList = null;
        }

        #endregion
    }
}
