/*
 * Finds the Sage customer that matches an imported customer record, or creates one when nothing
 * matches. LoadOrCreate tries each source in turn: the record's Key as a Guid, its Id against the
 * Sage ID field, a key mapped from its ExternalId, and finally the caller's match fields. Each
 * step runs only if the earlier ones found nothing. The Factory and List properties give the
 * inherited EntityLookup methods the company's customer factory and list. A found result becomes a
 * loaded customer through its Value property.
 */
using System;
using System.Collections.Generic;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.Collections.Generic;

using Quaberia.Core;
using Quaberia.ERP.Sage50US.Objects;


namespace Quaberia.ERP.Sage50US.Lookups
{
    class CustomerLookup : EntityLookup<Sage.Peachtree.API.Customer, CustomerLookupResult, Sage.Peachtree.API.Customer>
    {
        internal const string TypeStringPlural = "customers";

        public CustomerLookup(Sage.Peachtree.API.Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Sage.Peachtree.API.Customer> Factory
        {
            get
            {
                return this.Company.Factories.CustomerFactory;
            }
        }

        /// <summary>
        /// Each get asks the factory for a list, which FromField and FromFields clear and load with
        /// their filter before reading the first record.
        /// </summary>
        internal override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.Customer> List
        {
            get { return Company.Factories.CustomerFactory.List(); }
        }

        /// <summary>
        /// Loads the Sage customer or creates a new one depending upon the provided data & context.
        /// </summary>
        /// <param name="quaberiaCustomer">The Quaberia-defined customer</param>
        /// <param name="matchFields">The matching fields to use when lookup up an existing native Sage customer</param>
        /// <returns>The Sage customer</returns>
        public Sage.Peachtree.API.Customer LoadOrCreate(Objects.Customer quaberiaCustomer, List<MatchCustomersEnum> matchFields)
        {
            Sage.Peachtree.API.Customer customer = null;
            // FromKey yields an empty result when Key is not a Guid string, which lets the later
            // steps run.
            CustomerLookupResult customerResult = this.FromKey(quaberiaCustomer.Key);

            // The Id is cut to its first 20 characters, the same limit used when a new customer
            // gets its ID, so a 25-character Id is searched by its first 20.
            if (!customerResult.HasValue && !string.IsNullOrEmpty(quaberiaCustomer.Id))
            {
                // try finding by ID
                customerResult = this.FromField("ID", quaberiaCustomer.Id.Length > 20 ? quaberiaCustomer.Id.Substring(0, 20) : quaberiaCustomer.Id);
            }
            // Overwrites quaberiaCustomer.Key with the internal ID mapped from ExternalId for the
            // active workflow, so the caller's object keeps that key after this call.
            if (!customerResult.HasValue && !string.IsNullOrEmpty(quaberiaCustomer.ExternalId))
            {
                // try finding the customer if this is a re-import
                quaberiaCustomer.Key = RunTime.Truth.GetInternalId(new Quaberia.ERP.Sage50US.Objects.Customer(), quaberiaCustomer.ExternalId, RunTime.ActiveWorkflow.Id);
                // If the mapped key is not a Guid string, FromKey returns an empty result and
                // matching continues with the match fields.
                customerResult = this.FromKey(quaberiaCustomer.Key);
            }

            // A null or empty match list skips matching, so an unmatched record falls straight
            // through to creation.
            if (!customerResult.HasValue && matchFields != null)
            {
                // try matching on provided fields, if any
                if (matchFields.Count > 0)
                {
                    // Two or more fields are combined in one FieldFilterList and searched with
                    // FromFields, whose results are not cached; a single field goes through the
                    // cached FromField instead.
                    if (matchFields.Count > 1)
                    {
                        var filter = new FieldFilterList();

                        foreach (var matchField in matchFields)
                        {
                            // Each filter keeps the default Equal operator and a constant value;
                            // an enum value other than AccountNumber or Name leaves Property
                            // empty, so FieldFilter validation throws when FromFields builds the
                            // expression.
                            var fieldFilter = new FieldFilter();

                            switch (matchField)
                            {
                                case MatchCustomersEnum.AccountNumber:
                                    // A requested match field with no value stops the import with
                                    // an exception instead of matching on an empty value.
                                    if (string.IsNullOrEmpty(quaberiaCustomer.AccountNumber))
                                    {
                                        throw new Exception("You are matching customers based on AccountNumber but you have not provided a value for this field in your XML. Please check your data and retry the import.");
                                    }

                                    fieldFilter.Property = "AccountNumber";
                                    fieldFilter.Value = quaberiaCustomer.AccountNumber;

                                    break;
                                case MatchCustomersEnum.Name:
                                    if (string.IsNullOrEmpty(quaberiaCustomer.Name))
                                    {
                                        throw new Exception("You are matching customers based on Name but you have not provided a value for this field in your XML. Please check your data and retry the import.");
                                    }

                                    fieldFilter.Property = "Name";
                                    fieldFilter.Value = quaberiaCustomer.Name;

                                    break;
                            }

                            filter.Filters.Add(fieldFilter);
                            // And means a customer must equal every listed field, for example both
                            // AccountNumber and Name.
                            filter.FilterType = FilterTypeEnum.And;
                        }

                        // When several customers match, FromFields keeps the first one the
                        // filtered list returns.
                        customerResult = this.FromFields(filter);
                    }
                    else
                    {
                        // With one field, an enum value other than the two handled cases leaves
                        // the result empty, so a new customer is created.
                        switch (matchFields[0])
                        {
                            case MatchCustomersEnum.AccountNumber:
                                if (string.IsNullOrEmpty(quaberiaCustomer.AccountNumber))
                                {
                                    throw new Exception("You are matching customers based on AccountNumber but you have not provided a value for this field in your XML. Please check your data and retry the import.");
                                }

                                customerResult = this.FromField("AccountNumber", quaberiaCustomer.AccountNumber);

                                break;
                            case MatchCustomersEnum.Name:
                                if (string.IsNullOrEmpty(quaberiaCustomer.Name))
                                {
                                    throw new Exception("You are matching customers based on Name but you have not provided a value for this field in your XML. Please check your data and retry the import.");
                                }

                                customerResult = this.FromField("Name", quaberiaCustomer.Name);

                                break;
                        }

                        
                    }
                }
            }

            // was there a match?
            if (!customerResult.HasValue)
            {
                // create new
                customer = ((CustomerFactory)this.Factory).Create();

                // The new customer only gets an ID when the record has one, and this method
                // returns it without saving it.
                if (!string.IsNullOrEmpty(quaberiaCustomer.Id))
                {
                    string id = quaberiaCustomer.Id;

                    if (id.Length > 20)
                    {
                        id = id.Substring(0, 20);
                    }

                    customer.ID = id;
                }

            }
            else
            {
                // Value loads the customer from Sage through the result's factory, using the
                // stored reference.
                customer = customerResult.Value;
            }

            return customer;
        }
    }
}
