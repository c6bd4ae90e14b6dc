/*
 * Upserts customer records into Magento through its REST API and checks each record before it is
 * sent. The base upsert task drives the flow, and this class supplies the resource paths and the
 * validation hooks: create at customers, find by id, search by email, and update by unique_id with
 * PUT. PreValidateRecord lazily caches the country and region directory in countryRegions, and
 * RegionIdValidation reads that cache, so the cache has to be filled before any address check
 * runs. On update, each incoming address is paired with one of the customer's existing addresses
 * by id, by a match clause or by postcode. The paired address then fills in any fields the
 * incoming address left empty.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.Consts;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Import Customers", TaskType.Workflow)]
	[HelpLink("magento-v2/import-customers.html")]
    public class UploadCustomers : BaseMagentoV2UpsertTask<Customer>
    {
        public UploadCustomers() : base("magento_import_customers_success.xml", "magento_import_customers_fail.xml")
        {
            Name = "Import Customers";
            // Switches off the PreventReprocessing flag that the base task reads, so customers are
            // not checked for earlier processing.
            this.PreventReprocessing = false;
        }

        protected override string RecordTypeName
        {
            get
            {
                return "customer";
            }
        }

        /// <summary>
        /// Requires either an id or an email, because these are the two keys that GetFindResource
        /// and GetSearchCriteria use to look up an existing customer. This hook also fills the
        /// region cache the first time it finds the cache empty.
        /// </summary>
        protected override bool PreValidateRecord(Customer record)
        {
            bool valid = true;

            if (!record.id.HasValue 
                && String.IsNullOrEmpty(record.email))
            {
                this.LogError(record, "An id or email address must be provided for the customer", "Pre-Validation");
                valid = false;
            }

            if (this.countryRegions == null)
            {
                this.countryRegions = new List<CountryRegion>();
            }

            // The directory is fetched once and kept for later records. If a fetch returns an
            // empty list, the list is still empty on the next record, so the directory is
            // requested again.
            if (this.countryRegions.Count == 0)
            {
                // Go out and get the available regions for each country.
                var regionRequest = new MagentoRestRequest();
                regionRequest.Resource = $"directory/countries";
                regionRequest.Method = Method.Get;

                // GET directory/countries returns the countries with their available_regions, and
                // the deserialized list replaces the cache.
                var regionResponse = ApiClient.Execute<List<CountryRegion>>(regionRequest);

                this.countryRegions = regionResponse.Data;
            }

            return valid;
        }

        /// <summary>
        /// Runs RegionIdValidation on each address and logs one error for each address that fails.
        /// The message includes the first custom attribute's value when there is one, so the
        /// address can be identified. Returns false if any address failed, and true when there are
        /// no addresses.
        /// </summary>
        private bool PrevalidateAddresses(Customer record)
        {
            var valid = true;
            if (record.addresses != null
                                && record.addresses.Length > 0)
            {
                foreach (var address in record.addresses)
                {

                    var regionValid = this.RegionIdValidation(address);
                    if (!regionValid)
                    {
                        if (address.custom_attributes != null
                                    && address.custom_attributes.Length > 0
                                    && address.custom_attributes[0].Value != null)
                        {
                            this.LogError(record, $"Region lookup failed for customer address ({address.custom_attributes[0].Value})", "Pre-Validation");
                        }
                        else
                        {
                            this.LogError(record, "Region lookup failed for customer", "Pre-Validation");
                        }
                        valid = false;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns true in three cases: a region id is already given, the country has no regions in
        /// the directory, or region.region matches a region name of the address's country. Returns
        /// false when no country is set, the country is not in the cache, or no region name
        /// matches. Example: country_id US with region.region Texas finds the US entry, and Texas's
        /// id is copied into the address.
        /// </summary>
        private bool RegionIdValidation(Address customerAddress)
        {
            // Check to see if region is already set. 
            if (customerAddress.region_id != null
                    && customerAddress.region_id != 0
                    || (customerAddress.region != null && customerAddress.region.region_id != null))
            {
                return true;
            }

            //Match the region using region object if country is set.
            if (!String.IsNullOrEmpty(customerAddress.country_id))
            {
                //Get the region for the country and try to match the region.
                var regionCountry = this.countryRegions.FirstOrDefault(c => c.id.Equals(customerAddress.country_id));

                if (regionCountry != null)
                {
                    if (regionCountry.available_regions != null && regionCountry.available_regions.Length > 0)
                    {
                        // The name comparison is exact and case-sensitive. When region is null the
                        // compared value is null and nothing matches, so the write to
                        // region.region_id below is only reached when region is present.
                        var availableRegion = regionCountry.available_regions.FirstOrDefault(r => r.name.Equals(customerAddress?.region?.region));

                        if (availableRegion != null)
                        {
                            // The resolved id is written to both region_id and region.region_id,
                            // so either form is filled when the address is sent.
                            customerAddress.region_id = availableRegion.id;
                            customerAddress.region.region_id = availableRegion.id;
                            return true;
                        }
                    }
                    else
                    {
                        // Not requiring regions.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// New customers also need website_id, group_id, firstname and email. Each missing field
        /// logs its own error, so all the problems are reported together. The addresses then go
        /// through PrevalidateAddresses, which logs region failures and writes in any resolved
        /// region ids.
        /// </summary>
        protected override bool PreValidateCreateRecord(Customer record)
        {
            bool valid = true;

            if (!record.website_id.HasValue)
            {
                this.LogError(record, "website_id must be specified for new customer", "Pre-Validation");
                valid = false;
            }

            if (!record.group_id.HasValue)
            {
                this.LogError(record, "group_id must be specified for new customer", "Pre-Validation");
                valid = false;
            }

            if (String.IsNullOrEmpty(record.firstname))
            {
                this.LogError(record, "firstname must be provided for new customer", "Pre-Validation");
                valid = false;
            }

            if (String.IsNullOrEmpty(record.email))
            {
                this.LogError(record, "email must be provided for new customer", "Pre-Validation");
                valid = false;
            }

            PrevalidateAddresses(record);

            return valid;
        }

        /// <summary>
        /// Pairs each incoming address with one on the existing customer so that the update can
        /// target it. An address that carries an id must already exist on the customer, otherwise
        /// the whole record is rejected. An address without an id first tries its match clause
        /// (field and value) and then its postcode. Returns false only in the unknown-id case.
        /// </summary>
        protected override bool PreValidateUpdateRecord(Customer record, Customer existingRecord)
        {
            // Check for update of addresses
            if (record.addresses != null
                && record.addresses.Length > 0
                && existingRecord.addresses != null)
            {
                // check the id or unique_id of the existing record
                foreach (var address in record.addresses)
                {
                    if (address.id.HasValue)
                    {

                        // An id that is not found stops validation at once, so the addresses after
                        // it in the list are not processed.
                        if (!existingRecord.addresses.Any(a => a.id.HasValue && a.id.Value == address.id.Value))
                        {
                            LogError(record, $"The address id {address.id} was provided, but no address with this id could be found on the customer record in {"Magento"}", "Pre-Validation");
                            return false;
                        }
                    }
                    else
                    {
                        Address existingAddress = null;

                        // Check if the match condition was provided and try to find.
                        if (address.match != null)
                        {
                            if (!String.IsNullOrEmpty(address.match.field) || !String.IsNullOrEmpty(address.match.value))
                            {
                                if (!String.IsNullOrEmpty(address.match.field))
                                {
                                    if (!String.IsNullOrEmpty(address.match.value))
                                    {
                                        // match.field is looked up by reflection as a public
                                        // property name on Address, and the lookup is
                                        // case-sensitive. An unknown name logs a warning and the
                                        // code falls through to the postcode match.
                                        var matchProperty = address.GetType().GetProperty(address.match.field);

                                        if (matchProperty != null)
                                        {
                                            object matchValue = address.match.value;

                                            // Each existing address's property value is compared
                                            // with the match value string using object.Equals, so
                                            // a property value that is not a string never matches.
                                            // The first address that matches wins, and its id is
                                            // copied onto the incoming address.
                                            existingAddress = existingRecord.addresses.FirstOrDefault(a => object.Equals(matchProperty.GetValue(a, null), matchValue));

                                            if (existingAddress != null)
                                            {
                                                address.id = existingAddress.id;

                                                this.Parent.Log.Debug($"Found matching address in Magento where {address.match.field} = {matchValue}");
                                            }
                                            else
                                            {
                                                this.Parent.Log.Debug($"No matching address found in Magento where {address.match.field} = {matchValue}");
                                            }
                                        }
                                        else
                                        {
                                            _log.Warning($"The field name '{address.match.field}' provided in your address match clause is not valid. The default search criteria will be applied to try and find a matching address.");
                                        }
                                    }
                                    else
                                    {
                                        _log.Warning("You have not provided a value in your address match clause. The default search criteria will be applied to try and find a matching address.");
                                    }
                                }
                                else
                                {
                                    _log.Warning("You have not provided a field in your address match clause. The default search criteria will be applied to try and find a matching address.");
                                }
                            }
                        }

                        // match address using the post code.
                        if (existingAddress == null)
                        {
                            // check post code against the existing address to try and match
                            if (!String.IsNullOrEmpty(address.postcode))
                            {
                                // This is the fallback when no match clause found an address. The
                                // first existing address with the same postcode is taken; for
                                // example, an incoming postcode 2000 pairs with the first saved
                                // address whose postcode is 2000.
                                existingAddress = existingRecord.addresses.FirstOrDefault(a => a.postcode == address.postcode);

                                if (existingAddress != null)
                                {
                                    address.id = existingAddress.id;

                                    this.Parent.Log.Debug($"Found matching address in Magento where postcode = {address.postcode}");
                                }
                                else
                                {
                                    this.Parent.Log.Debug($"No matching address found in Magento where postcode = {address.postcode}");
                                }
                            }
                            else
                            {
                                _log.Warning("Unable to match this address to an existing address in Magento. A postcode or match object is required to match existing addresses.");
                            }
                        }

                        // If a match was found then add missing properties to the address
                        if (existingAddress != null)
                        {
                            // Every public instance property that is null on the incoming address
                            // is copied from the matched existing address. Values supplied in the
                            // data therefore always win, and the fields that were left out take
                            // Magento's current values.
                            var properties = existingAddress.GetType()
                                            .GetProperties(System.Reflection
                                                .BindingFlags.Public | System.Reflection
                                                                        .BindingFlags.Instance | System.Reflection
                                                                        .BindingFlags.FlattenHierarchy);

                            // Update missing properties in address
                            foreach (var property in properties)
                            {
                                // Only update if address value is null
                                if (property.GetValue(address) == null)
                                {
                                    var existingValue = property.GetValue(existingAddress);
                                    if (existingValue != null)
                                    {
                                        property.SetValue(address, existingValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Region resolution runs after the matching step, so it sees country and region fields
            // that were copied from the existing address.
            PrevalidateAddresses(record);

            return true;
        }

        protected override bool? HasId(Customer record)
        {
            // A null record gives null rather than false; otherwise the result says whether an id
            // was supplied.
            return record == null ? (bool?)null : record.id != null;
        }

        protected override string GetFindResource(Customer record)
        {
            // Builds the lookup path from id; for example, id 42 gives customers/42.
            return "customers/" + record.id.ToString();
        }

        protected override string GetSearchResource()
        {
            return "customers/search";
        }

        /// <summary>
        /// Builds one filter group holding a single equality filter on email, so the search looks
        /// for customers whose email equals record.email.
        /// </summary>
        protected internal override SearchCriteria GetSearchCriteria(Customer record)
        {
            var filter = new Filter()
            {
                Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "email"),
                Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.email),
                condition_type_enum = ConditionTypeEnum.Equal
            };

            var searchModel = new SearchCriteria()
            {
                filter_groups =
                    {
                        new FilterGroup()
                        {
                            filters = new List<Filter>
                            {
                                filter
                            }
                        }
                    }
            };

            return searchModel;
        }

        protected override string GetUpdateResource(Customer record)
        {
            // Uses unique_id rather than id, URL-encoded so that it stays a single path segment.
            return $"customers/{HttpUtility.UrlEncode(record.unique_id)}";
        }

        protected override string GetCreateResource(Customer record)
        {
            return "customers";
        }
        /// <summary>
        /// Holds the country directory cache. PreValidateRecord fills it, RegionIdValidation reads
        /// it, and it lasts as long as the task instance.
        /// </summary>
        private System.Collections.Generic.List<CountryRegion> countryRegions;

        protected override Method GetUpdateMethod()
        {
            return Method.Put;
        }
    }
}
