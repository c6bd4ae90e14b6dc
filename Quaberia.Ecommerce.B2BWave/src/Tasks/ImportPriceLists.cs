using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Extensions;
using Quaberia.Ecommerce.B2BWave.Objects;
using static Quaberia.Core.RunTime;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    /// <summary>
    /// Imports price lists and then their product prices; a price list is matched by id, stored
    /// external reference or name, and each product price by id, external reference or an existing
    /// price for the same product on the same list.
    /// </summary>
    [TaskAttribute("Import Price Lists", "Workflow")]
    [HelpLinkAttribute("b2b-wave/import-price-lists.html")]
    public class ImportPriceLists : B2BWaveBaseImportTask<PriceList>
    {
        #region Fields
        /// <summary>
        /// Keyed by price list name and filled once per task instance; when names repeat on the
        /// platform, only the first one returned is kept.
        /// </summary>
        private Dictionary<string, PriceList> _priceListCache = null;
        /// <summary>
        /// Keyed by the product price friendly identifier (code, else name, else product id), so
        /// two input prices with the same code share one lookup result.
        /// </summary>
        private Dictionary<string, List<ProductPrice>> _productPriceCache = null;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportPriceLists() : base("price_lists")
        {
            this.Name = "Import Price Lists";
        }
        #endregion Constructors

        #region Overridden Methods
        /// <summary>
        /// Initialise
        /// </summary>
        protected override void Initialise()
        {
            // Setup the Price List Reference cache
            if (_priceListCache == null)
            {
                _priceListCache = new Dictionary<string, PriceList>();
                // Every price list is fetched up front so that name matching in PreValidate needs
                // no further API calls.
                var priceLists = Client.Get<List<PriceList>>("pricelists.json");
                foreach (var priceList in priceLists)
                {
                    // Duplicate names are skipped rather than added, since Add would throw on a
                    // repeated key.
                    if (!_priceListCache.ContainsKey(priceList.name))
                        _priceListCache.Add(priceList.name, priceList);
                }
            }
            // Setup the Product Price Reference cache
            if (_productPriceCache == null)
            {
                _productPriceCache = new Dictionary<string, List<ProductPrice>>();
            }
        }

        /// <summary>
        /// Identifier
        /// Provides the task the ability to get a unique identifier
        /// for the record being processed.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <returns>Unique record identifier</returns>
        protected override string Identifier(PriceList record)
        {
            // Falls back to the name when no id is known, so a new price list is still identified
            // by something readable.
            return !String.IsNullOrEmpty(record.id) ? record.id : FriendlyIdentifier(record);
        }

        /// <summary>
        /// Friendly Identifier
        /// Provides the task the ability to get friendly information identifying the 
        /// record being processed.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <returns>Friendly record identification information</returns>
        protected override string FriendlyIdentifier(PriceList record)
        {
            return record.name;
        }

        /// <summary>
        /// Picks the code first, then the name, then the product id, the same order
        /// PreValidateProductPrice uses for product lookup.
        /// </summary>
        private string GetProductPriceFriendlyIdentifier(ProductPrice productPrice)
        {
            string identifier = !String.IsNullOrEmpty(productPrice.ProductCode) ? productPrice.ProductCode : productPrice.ProductName;
            if (String.IsNullOrEmpty(identifier))
            {
                identifier = productPrice.ProductId;
            }
            return identifier;
        }

        /// <summary>Resource</summary>
        /// <remarks>This is the endpoint used for creating new records for the process being performed</remarks>
        /// <param name="record">Record being processed</param>
        /// <returns>Endpoint resource</returns>
        protected override string Resource(PriceList record)
        {
            return "pricelists.json";
        }

        /// <summary>Update Resource</summary>
        /// <remarks>This is the endpoint that will be used for updating existing records for the process being performed.
        /// By default this is the same endpoint used for creating new records.</remarks>
        /// <param name="record">Record being processed</param>
        /// <returns>Endpoint resource</returns>
        protected override string UpdateResource(PriceList record)
        {
            // Only valid once record.id is set, which Exists or PreValidate must have done before
            // an update.
            return $"pricelists/{record.id}.json";
        }

        /// <summary>
        /// Checks to see if a record already exists in B2B Wave.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <returns>A boolean indicating if the record exists or not</returns>
        protected override bool Exists(PriceList record)
        {
            // A price list id set earlier by name in PreValidate is kept here, so the external
            // reference is only consulted when neither gave an id.
            string externalId = record.external_id;
            if (!String.IsNullOrEmpty(record.id))
            {
                // If the record has the id provided we don't need to check anything else as we have reference
            }
            else if (!String.IsNullOrEmpty(externalId) && Truth.RecordExistsWithExternalId(record, externalId, Parent.Id))
            {
                record.id = Truth.GetInternalId(record, externalId, Parent.Id);
            }
            // Product prices are only resolved when at least one of them passed pre-validation;
            // otherwise nothing would be sent for them.
            if (record.ProductPrices != null && record.ProductPrices.Any(pp => pp.errors == null || !pp.errors.Any()))
            {
                foreach (var productPrice in record.ProductPrices.Where(pp => pp.errors == null || !pp.errors.Any()))
                {
                    // Unlike the price list, the product price external reference is not checked
                    // for emptiness before the lookup.
                    externalId = productPrice.external_id;
                    if (!String.IsNullOrEmpty(productPrice.id))
                    {
                        // If the record has the id provided we don't need to check anything else as we have reference
                        continue;
                    }
                    else if (Truth.RecordExistsWithExternalId(productPrice, externalId, Parent.Id))
                    {
                        productPrice.id = Truth.GetInternalId(productPrice, externalId, Parent.Id);
                        continue;
                    }
                    string productPriceFriendlyIdentifier = GetProductPriceFriendlyIdentifier(productPrice);
                    // The API is only queried once per friendly identifier; later rows for the
                    // same product reuse the cached list.
                    if (!_productPriceCache.ContainsKey(productPriceFriendlyIdentifier))
                    {
                        // We have no cache for the product price, use the API to query for one
                        // as it appears we don't have one
                        var results = Client.Get<List<ProductPrice>>("product_prices", new Dictionary<string, List<string>>
                        {
                            { "product_id_eq", new List<string>{ productPrice.ProductId } }
                        });
                        // A null result is not cached, so the same product is queried again for
                        // the next row.
                        if (results == null)
                            continue;
                        _productPriceCache[productPriceFriendlyIdentifier] = results;
                    }
                    var productPrices = _productPriceCache[productPriceFriendlyIdentifier];
                    // Only prices already on this price list count as a match; with no price list
                    // id, this compares against prices whose list id is also empty.
                    if (productPrices.Any(pp => pp.PriceListId == record.id))
                    {
                        var filteredProductPrices = productPrices.Where(pp => pp.PriceListId == record.id).ToList();
                        var selectedProductPrice = filteredProductPrices.FirstOrDefault();
                        if (filteredProductPrices.Count > 1)
                        {
                            _log.Warning($"More than one product price was found matching the criteria, product_id_eq '{productPrice.ProductId}' and price_list_id_eq '{record.id}'. The first product price, '{selectedProductPrice.id}' ({selectedProductPrice.Price}), has been selected, but you may wish to correct this duplication in B2B Wave to prevent any issues occurring.");
                        }
                        // With duplicates the first returned price wins, matching the warning
                        // above.
                        productPrice.id = selectedProductPrice.id;
                    }
                }
            }
            // The price list counts as existing only by its own id; matched product prices do not
            // affect this.
            return !String.IsNullOrEmpty(record.id);
        }

        /// <summary>
        /// Performs record validation that is not API bound prior to processing the API bound validation checks.
        /// This provides the task the ability to perform basic validation on the records prior to using API resources
        /// to perform validation against the API for values such as customer_id's, product_id's etc.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <param name="preValidationErrors">List of errors</param>
        /// <returns>Boolean indicating if Pre Validation was successful or not</returns>
        protected override bool PreValidate(PriceList record, out List<string> preValidationErrors)
        {
            preValidationErrors = new List<string>();
            string friendlyIdentifier = FriendlyIdentifier(record);
            // With an id, the name is still required because it is sent with the update.
            if (!String.IsNullOrEmpty(record.id))
            {
                if (String.IsNullOrEmpty(record.name))
                {
                    preValidationErrors.Add($"The price list record '{friendlyIdentifier}' does not have a value for the required field name.");
                }
            }
            else if (!String.IsNullOrEmpty(record.name))
            {
                // A name not found on the platform leaves id empty, so the price list is created
                // as new.
                if (_priceListCache.ContainsKey(record.name))
                {
                    var priceList = _priceListCache[record.name];
                    record.id = priceList.id;
                }
                
            }
            else
            {
                preValidationErrors.Add($"The price list '{friendlyIdentifier}' does not have an id or a name. This is required to lookup the corresponding price list record in B2B Wave");
            }

            // Run prevalidation against the product prices
            if (record.ProductPrices != null && record.ProductPrices.Any())
            {
                foreach(var productPrice in record.ProductPrices)
                {
                    // Product price errors are stored on the price rather than failing the whole
                    // price list; Exists and Process then skip those prices.
                    if (!PreValidateProductPrice(productPrice, out List<string> preValidationProductPriceErrors))
                    {
                        productPrice.errors = preValidationProductPriceErrors.ToArray();
                    }
                }
            }
            return preValidationErrors.Count == 0;
        }

        private bool PreValidateProductPrice(ProductPrice productPrice, out List<string> preValidationProductPriceErrors)
        {
            preValidationProductPriceErrors = new List<string>();
            string friendlyIdentifier = GetProductPriceFriendlyIdentifier(productPrice);
            // Adding the price to the identifier makes log messages distinguishable when one
            // product appears on several rows.
            if (productPrice.Price.HasValue)
            {
                friendlyIdentifier += $" ({productPrice.Price})";
            }
            if (!String.IsNullOrEmpty(productPrice.id))
            {
                // If the record has the id provided we don't need to check anything else as we have reference
            }
            else if (!String.IsNullOrEmpty(productPrice.ProductCode))
            {
                // Look up the product using the code
                string productId = LookupProduct("code_eq", productPrice.ProductCode, out string productLookupErrorMsg);
                if (!String.IsNullOrEmpty(productId))
                {
                    productPrice.ProductId = productId;
                }
                else
                {
                    preValidationProductPriceErrors.Add($"There was an issue retrieving the product for product price record '{friendlyIdentifier}'. {productLookupErrorMsg}.");
                }
            }
            else if (!String.IsNullOrEmpty(productPrice.ProductName))
            {
                // Look up the product using the name
                string productId = LookupProduct("name_eq", productPrice.ProductName, out string productLookupErrorMsg);
                if (!String.IsNullOrEmpty(productId))
                {
                    productPrice.ProductId = productId;
                }
                else
                {
                    preValidationProductPriceErrors.Add($"There was an issue retrieving the product for product price record '{friendlyIdentifier}'. {productLookupErrorMsg}.");
                }
            }
            else if (!String.IsNullOrEmpty(productPrice.ProductId))
            {
                // The product id was supplied, so no product lookup is needed
            }
            else
            {
                preValidationProductPriceErrors.Add($"The product price '{friendlyIdentifier}' does not have a product_id, product_code or product_name. This is required to lookup the corresponding product record in B2B Wave");
            }
            // Price is checked in every case, including when an id was supplied.
            if (!productPrice.Price.HasValue)
            {
                preValidationProductPriceErrors.Add($"The product price record '{friendlyIdentifier}' does not have a value for the required field price.");
            }
            return preValidationProductPriceErrors.Count == 0;
        }

        /// <summary>
        /// Lookup Product
        /// </summary>
        /// <param name="lookupField">Product Lookup Field</param>
        /// <param name="lookupValue">Product Lookup Value</param>
        /// <param name="productLookupErrorMsg">Error Message returned from when the lookup request failed</param>
        /// <returns>Product Id</returns>
        private string LookupProduct(string lookupField, string lookupValue, out string productLookupErrorMsg)
        {
            string productId = "";
            productLookupErrorMsg = "";
            var results = Client.Get<List<Product>>("products.json", new Dictionary<string, List<string>>
            {
                { lookupField, new List<string>{ lookupValue } }
            });
            if (results != null && results.Any())
            {
                // This could potentially mean duplicate products are present
                // in B2BWave so log as a warning for review later.
                var product = results.First();
                // With several matches the first returned product is used and the duplication is
                // only logged.
                if (results.Count > 1)
                {
                    _log.Warning($"More than one product was found matching the criteria, {lookupField} '{lookupValue}'. The first product, '{product.id}', has been selected, but you may wish to correct this duplication in B2B Wave to prevent any issues occurring.");
                }
                productId = product.id;
            }
            else
            {
                // An empty id returned together with this message signals a failed lookup to the
                // caller.
                productLookupErrorMsg = "There were no products returned from the endpoint products.json";
            }
            return productId;
        }

        /// <summary>
        /// Validates a Record
        /// Peforms in depth validation after using any API DataLoaders and API endpoints to validate
        /// the objects IDs loaded from the file and set during the transform logic. This
        /// will validate that all the required information is present to create the record.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <param name="validationErrors">List of errors</param>
        /// <returns>Boolean indicating if Validation was successful or not</returns>
        protected override bool Validate(PriceList record, out List<string> validationErrors)
        {
            validationErrors = new List<string>();

            return validationErrors.Count == 0;
        }

        /// <summary>
        /// Process
        /// </summary>
        /// <param name="record">Price List</param>
        /// <returns>Processed Price List</returns>
        protected override PriceList Process(PriceList record, bool exists)
        {
            // The price list must be saved first because each product price needs its id.
            var processedPriceList = base.Process(record, exists);

            // Now process the Product Prices
            if (processedPriceList != null && record.ProductPrices != null && record.ProductPrices.Any(pp => pp.errors == null || !pp.errors.Any()))
            {
                // Prices that failed pre-validation are neither sent nor given the price list id.
                foreach (var productPrice in record.ProductPrices.Where(pp => pp.errors == null || !pp.errors.Any()))
                {
                    productPrice.PriceListId = processedPriceList.id;
                    ProductPrice processedProductPrice;
                    if (!String.IsNullOrEmpty(productPrice.id))
                    {
                        // An existing price is patched, a new one posted; a null response skips
                        // this price.
                        processedProductPrice = Client.Patch(string.Format("product_prices/{0}", productPrice.id), productPrice);
                    }
                    else
                    {
                        processedProductPrice = Client.Post("product_prices", productPrice);
                    }
                    if (processedProductPrice == null)
                        continue;
                    productPrice.id = processedProductPrice.id;
                    // Records the new id against the external reference so a later run can match
                    // it without a search.
                    Truth.InsertRecord(processedProductPrice, productPrice.id, productPrice.external_id, Parent.Id);
                }
                // The original input prices are returned, including those carrying errors, so the
                // errors stay visible in the output.
                processedPriceList.ProductPrices = record.ProductPrices;
            }
            return processedPriceList;
        }

        #endregion Overridden Methods
    }
}
