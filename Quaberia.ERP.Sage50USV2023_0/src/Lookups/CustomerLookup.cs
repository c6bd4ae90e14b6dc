/*
 * Resolves an incoming customer record to a Sage customer by trying four things in order: its Key
 * as a GUID, its Id cut to 20 characters, the Key registered for its ExternalId, and finally the
 * caller's chosen match fields. Each step runs only while the earlier ones have found nothing, and
 * any hit is loaded through the lookup result. When every step misses, a new Sage customer is
 * created from the customer factory, with the Id copied in under the same 20-character cut. Key
 * and single-field hits are kept in the inherited EntityLookup cache, so repeats within one
 * instance skip the Sage query.
 */
using System.Collections.Generic;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.Core;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    class CustomerLookup : EntityLookup<Sage.Peachtree.API.Customer, CustomerLookupResult, Sage.Peachtree.API.Customer>
    {
        public CustomerLookup(Sage.Peachtree.API.Company company) : base(company) { }


        internal override Sage.Peachtree.API.Factories.EntityFactoryBase<Sage.Peachtree.API.Customer> Factory
        {
            get { return Company.Factories.CustomerFactory; }
        }

        internal override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.Customer> List
        {
            get { return Company.Factories.CustomerFactory.List(); }
        }


        /// <summary>
        /// matchFields may be null or empty, and then only the key, ID and ExternalId steps run.
        /// The method throws when a chosen match field has no value on the incoming record, and
        /// otherwise returns either an existing customer or a newly created one.
        /// </summary>
        public Sage.Peachtree.API.Customer LoadOrCreate(Quaberia.ERP.Sage50USV2023_0.Objects.Customer quaberiaCustomer, List<MatchCustomersEnum> matchFields)
        {
            Sage.Peachtree.API.Customer sageCustomer = null;

            CustomerLookupResult lookupResult = FromKey(quaberiaCustomer.Key);
            if (!lookupResult.HasValue && !string.IsNullOrEmpty(quaberiaCustomer.Id))
            {
                // A 25-character Id is searched as its first 20 characters. The same cut is
                // applied when a new customer is created below, so lookups and creations use
                // identical IDs.
                lookupResult = FromField("ID", quaberiaCustomer.Id.Length > 20 ? quaberiaCustomer.Id.Substring(0, 20) : quaberiaCustomer.Id);
            }
            if (!lookupResult.HasValue && !string.IsNullOrEmpty(quaberiaCustomer.ExternalId))
            {
                // lookup in the agent instance registry as this might be a new record that we held over and 
                // then used as the basis of the Key we will be using, the initial lookup failed because the
                // temporary Key (the ExternalId) we generated has not yet been assigned to a real record
                quaberiaCustomer.Key = RunTime.Truth.GetInternalId(new Customer(), quaberiaCustomer.ExternalId, RunTime.ActiveWorkflow.Id);
                // The incoming record's Key is overwritten with whatever the registry returns, so
                // callers see the resolved Key afterwards even if this lookup still misses.
                lookupResult = FromKey(quaberiaCustomer.Key);
            }

            // Field matching only runs when no identifier found a record. With two or more fields
            // every one must match (And); with exactly one, the cached single-field query is used
            // instead.
            if (!lookupResult.HasValue && matchFields != null && matchFields.Count > 0)
            {
                // find a customer that matches the specified fields
                if (matchFields.Count > 1)
                {
                    // The combined filter goes through FromFields, which does not cache, so each
                    // call with several fields queries Sage.
                    FieldFilterList filterList = new FieldFilterList();
                    foreach (MatchCustomersEnum field in matchFields)
                    {
                        FieldFilter filter = new FieldFilter();

                        // An enum value not handled here leaves Property empty, which
                        // FieldFilter.Validate rejects when the list is turned into an expression.
                        switch (field)
                        {
                            case MatchCustomersEnum.Name:
                                {
                                    if (string.IsNullOrEmpty(quaberiaCustomer.Name))
                                    {
                                        // A missing value is an error rather than a skipped
                                        // condition, so matching never quietly narrows to fewer
                                        // fields than were asked for.
                                        throw new System.Exception(string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "customers", "Name"));
                                    }
                                    filter.Property = "Name";
                                    filter.Value = quaberiaCustomer.Name;
                                    break;
                                }
                            case MatchCustomersEnum.AccountNumber:
                                {
                                    if (string.IsNullOrEmpty(quaberiaCustomer.AccountNumber))
                                    {
                                        throw new System.Exception(string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "customers", "AccountNumber"));
                                    }
                                    filter.Property = "AccountNumber";
                                    filter.Value = quaberiaCustomer.AccountNumber;
                                    break;
                                }
                        }
                        filterList.Filters.Add(filter);
                        // This is set on every pass, and only its value after the loop matters.
                        filterList.FilterType = FilterTypeEnum.And;
                    }
                    lookupResult = FromFields(filterList);
                }
                else
                {
                    // just do a simple filter on the one field
                    MatchCustomersEnum field = matchFields[0];

                    // In this single-field path an enum value not handled here leaves lookupResult
                    // empty, so a new customer is created below.
                    switch (field)
                    {
                        case MatchCustomersEnum.Name:
                            {
                                if (string.IsNullOrEmpty(quaberiaCustomer.Name))
                                {
                                    throw new System.Exception(string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "customers", "Name"));
                                }
                                lookupResult = FromField("Name", quaberiaCustomer.Name);
                                break;
                            }
                        case MatchCustomersEnum.AccountNumber:
                            {
                                if (string.IsNullOrEmpty(quaberiaCustomer.AccountNumber))
                                {
                                    throw new System.Exception(string.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "customers", "AccountNumber"));
                                }
                                lookupResult = FromField("AccountNumber", quaberiaCustomer.AccountNumber);
                                break;
                            }
                    }
                }
            }

            if (!lookupResult.HasValue)
            {
                // When nothing matched, a record is created, and it is given an ID only when the
                // incoming Id is non-empty.
                sageCustomer = Company.Factories.CustomerFactory.Create();

                if (!string.IsNullOrEmpty(quaberiaCustomer.Id))
                {
                    string idKeyValue = quaberiaCustomer.Id;
                    if (idKeyValue.Length > 20)
                    {
                        idKeyValue = idKeyValue.Substring(0, 20);
                    }
                    sageCustomer.ID = idKeyValue;
                }
            }
            else
            {
                // Value loads the record afresh from the customer factory through the stored
                // reference.
                sageCustomer = lookupResult.Value;
            }

            return sageCustomer;
        }
    }
}
