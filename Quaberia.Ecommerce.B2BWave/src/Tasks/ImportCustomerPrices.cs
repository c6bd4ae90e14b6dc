/*
 * Imports customer-specific product prices into B2B Wave through product_customer_prices.
 * PreValidate fills in a missing customer id or product id by looking the customer up by email or
 * company name and the product by code or name, collecting an error for each side it cannot
 * resolve. Exists finds the price's B2B Wave id from the record itself, from the external id
 * mapping held by Truth, or by querying prices for that product and customer. Resource gives the
 * collection path and UpdateResource the path of one price by that id.
 */
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using System.Collections.Generic;
using Quaberia.Ecommerce.B2BWave.Objects;
using System.Linq;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [HelpLink("b2b-wave/import-customer-prices.html")]
    [Task("Import Customer Prices", "Workflow")]
    public class ImportCustomerPrices : B2BWaveBaseImportTask<CustomerPrice>
    {
        public ImportCustomerPrices() : base("customer_prices")
        {
            this.Name = "Import Customer Prices";
        }

        /// <summary>
        /// Uses the B2B Wave id once Exists has set it; only a null id falls back to the base
        /// identifier, and an empty string is returned as it is.
        /// </summary>
        protected override string Identifier(CustomerPrice record)
        {
            return record.id ?? base.Identifier(record);
        }

        /// <summary>
        /// Builds a readable label for messages: product code, else name, else id, then in brackets
        /// customer email, else name, else id. A record with only ProductCode "P100" and CustomerId
        /// "42" gives "P100 (42)".
        /// </summary>
        protected override string FriendlyIdentifier(CustomerPrice record)
        {
            string friendlyProductIdentifier = !string.IsNullOrEmpty(record.ProductCode) ? record.ProductCode : record.ProductName;

            if (string.IsNullOrEmpty(friendlyProductIdentifier))
            {
                friendlyProductIdentifier = record.ProductId;
            }

            string friendlyCustomerIdentifier = !string.IsNullOrEmpty(record.CustomerEmail) ? record.CustomerEmail : record.CustomerName;

            if (string.IsNullOrEmpty(friendlyCustomerIdentifier))
            {
                friendlyCustomerIdentifier = record.CustomerId;
            }

            return friendlyProductIdentifier + " (" + friendlyCustomerIdentifier + ")";
        }

        protected override string Resource(CustomerPrice record)
        {
            return "product_customer_prices";
        }

        protected override string UpdateResource(CustomerPrice record)
        {
            // Targets one price by its id, for example product_customer_prices/17, so record.id
            // must be set, which Exists does when it finds a match.
            return string.Format("product_customer_prices/{0}", record.id);
        }

        /// <summary>
        /// Returns whether the price already exists, setting record.id along the way so that
        /// UpdateResource and Identifier can use it. An id already on the record is accepted
        /// without any lookup.
        /// </summary>
        protected override bool Exists(CustomerPrice record)
        {
            string externalId = record.external_id;

            if (string.IsNullOrEmpty(record.id))
            {
                // The stored mapping is checked first; the query by product and customer runs only
                // when there is no external id or no mapping for it under this parent.
                if (!string.IsNullOrEmpty(externalId) && Truth.RecordExistsWithExternalId(record, externalId, Parent.Id))
                {
                    record.id = Truth.GetInternalId(record, externalId, this.Parent.Id);
                }
                else
                {
                    // The query uses ProductId and CustomerId as they stand on the record;
                    // PreValidate is where missing ones are filled from lookups.
                    Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();

                    parameters.Add("product_id_eq", new List<string>() { record.ProductId });
                    
                    parameters.Add("customer_id_eq", new List<string>() { record.CustomerId });

                    List<CustomerPrice> customerPriceRecords = Client.Get<List<CustomerPrice>>("product_customer_prices", parameters);

                    // Several matches for one product and customer: the first is used and a
                    // warning is logged, so the import still goes ahead against one of them.
                    if (customerPriceRecords != null && customerPriceRecords.Any())
                    {
                        CustomerPrice customerPrice = customerPriceRecords.FirstOrDefault();
                        
                        if (customerPriceRecords.Count > 1)
                        {
                            _log.Warning($"More than one customer price was found matching the criteria, product_id_eq '{record.ProductId}' and customer_id_eq '{record.CustomerId}'. The first customer price, '{customerPrice.id}' ({customerPrice.Price}), has been selected, but you may wish to correct this duplication in B2B Wave to prevent any issues occurring.");
                        }
                        
                        record.id = customerPrice.id;
                    }
                }
            }
            // An empty id after these checks means no existing price was found.
            return !string.IsNullOrEmpty(record.id);
        }

        /// <summary>
        /// Resolves missing customer and product ids and reports every problem rather than stopping
        /// at the first, so one record can yield a customer error and a product error together.
        /// Returns true only when no errors were collected.
        /// </summary>
        protected override bool PreValidate(CustomerPrice record, out List<string> preValidationErrors)
        {
            preValidationErrors = new List<string>();

            // Computed before any lookup, so messages show the identifiers the record arrived
            // with.
            string friendlyCustomerPriceIdentifier = FriendlyIdentifier(record);

            // Check for pre-existing customer id on record, if not present then lookup using either email or company name, set the error message to be added if lookup fails.
            if (string.IsNullOrEmpty(record.CustomerId))
            {
                if (!string.IsNullOrEmpty(record.CustomerEmail))
                {
                    // Email takes priority over company name; an email that is given but unmatched
                    // does not fall back to the name.
                    string customerLookupId = LookupCustomer("email_eq", record.CustomerEmail, out string customerLookupErrorMsg);

                    if (!string.IsNullOrEmpty(customerLookupId))
                    {
                        record.CustomerId = customerLookupId;
                    }
                    else
                    {
                        // The lookup message has no closing full stop, so the format string adds
                        // one.
                        preValidationErrors.Add(string.Format("There was an issue retrieving the {0} for {1} record '{2}'. {3}.", "customer", "customer price", friendlyCustomerPriceIdentifier, customerLookupErrorMsg));
                    }
                }
                else if (!string.IsNullOrEmpty(record.CustomerName))
                {
                    string customerLookupId = LookupCustomer("company_name_eq", record.CustomerName, out string customerLookupErrorMsg);

                    if (!string.IsNullOrEmpty(customerLookupId))
                    {
                        record.CustomerId = customerLookupId;
                    }
                    else
                    {
                        preValidationErrors.Add(string.Format("There was an issue retrieving the {0} for {1} record '{2}'. {3}.", "customer", "customer price", friendlyCustomerPriceIdentifier, customerLookupErrorMsg));
                    }
                }
                else
                {
                    preValidationErrors.Add("The customer price '" + friendlyCustomerPriceIdentifier + "' does not have a customer_id, customer_email or customer_name. This is required to lookup the corresponding customer record in B2B Wave");
                }
            }

            // Check for pre-existing product id on record, if not present then lookup using either code or name, set the error message to be added if lookup fails.
            if (string.IsNullOrEmpty(record.ProductId))
            {
                // Product code takes priority over name, with the same no-fallback rule as the
                // customer lookup.
                if (!string.IsNullOrEmpty(record.ProductCode))
                {
                    string productLookupId = LookupProduct("code_eq", record.ProductCode, out string productLookupErrorMsg);

                    if (!string.IsNullOrEmpty(productLookupId))
                    {
                        record.ProductId = productLookupId;
                    }
                    else
                    {
                        preValidationErrors.Add(string.Format("There was an issue retrieving the {0} for {1} record '{2}'. {3}.", "product", "customer price", friendlyCustomerPriceIdentifier, productLookupErrorMsg));
                    }
                }
                else if (!string.IsNullOrEmpty(record.ProductName))
                {
                    string productLookupId = LookupProduct("name_eq", record.ProductName, out string productLookupErrorMsg);

                    if (!string.IsNullOrEmpty(productLookupId))
                    {
                        record.ProductId = productLookupId;
                    }
                    else
                    {
                        preValidationErrors.Add(string.Format("There was an issue retrieving the {0} for {1} record '{2}'. {3}.", "product", "customer price", friendlyCustomerPriceIdentifier, productLookupErrorMsg));
                    }
                }
                else
                {
                    preValidationErrors.Add("The customer price '" + friendlyCustomerPriceIdentifier + "' does not have a product_id, product_code or product_name. This is required to lookup the corresponding product record in B2B Wave");
                }
            }

            return preValidationErrors.Count == 0;
        }

        /// <summary>
        /// Queries customers.json with one filter and returns the first customer's id, or an empty
        /// string plus an error message when nothing matches; several matches log a warning and
        /// still return the first. Each result wraps its data in a customer member, hence
        /// customer.customer.id.
        /// </summary>
        private string LookupCustomer(string lookupField, string lookupValue, out string customerLookupErrorMsg)
        {
            string id = "";
            customerLookupErrorMsg = "";

            Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();

            parameters.Add(lookupField, new List<string>() { lookupValue });

            List<B2BWaveCustomer> customerResults = Client.Get<List<B2BWaveCustomer>>("customers.json", parameters);

            if (customerResults != null && customerResults.Any())
            {
                B2BWaveCustomer customer = customerResults.FirstOrDefault();

                if (customerResults.Count > 1)
                {
                    _log.Warning($"More than one customer was found matching the criteria, {lookupField} '{lookupValue}'. The first customer, '{customer.customer.id}', has been selected, but you may wish to correct this duplication in B2B Wave to prevent any issues occurring.");
                }
                
                id = customer.customer.id;
            }
            else
            {
                customerLookupErrorMsg = string.Format("There were no {0} returned from the endpoint {1}", "customers", "customers.json");
            }
            return id;
        }

        /// <summary>
        /// Same pattern as LookupCustomer against products.json, where each result is the product
        /// itself rather than a wrapper.
        /// </summary>
        private string LookupProduct(string lookupField, string lookupValue, out string productLookupErrorMsg)
        {
            string id = "";
            productLookupErrorMsg = "";

            Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();

            parameters.Add(lookupField, new List<string>() { lookupValue });

            List<Product> productResults = Client.Get<List<Product>>("products.json", parameters);

            if (productResults != null && productResults.Any())
            {
                Product product = productResults.First();

                if (productResults.Count > 1)
                {
                    _log.Warning($"More than one product was found matching the criteria, {lookupField} '{lookupValue}'. The first product, '{product.id}', has been selected, but you may wish to correct this duplication in B2B Wave to prevent any issues occurring.");
                }

                id = product.id;
            }
            else
            {
                productLookupErrorMsg = string.Format("There were no {0} returned from the endpoint {1}", "products", "products.json");
            }
            return id;
        }

        /// <summary>
        /// Performs no checks: it always returns true with an empty error list, so within this
        /// class only PreValidate rejects records.
        /// </summary>
        protected override bool Validate(CustomerPrice record, out List<string> validationErrors)
        {
            validationErrors = new List<string>();

            return true;
        }
    }
}
