/*
 * Imports customer records into B2BWave through its REST client, creating new customers or
 * updating existing ones. Exists decides whether a record is already there, either from an id
 * supplied in the data or by querying customers.json on the field chosen by MatchCustomersOn. On a
 * match it copies the found id onto the record, so UpdateResource can build the update path.
 * PreValidate checks only that the chosen match field has a value. Validate requires email,
 * company name and name, and turns VAT group and price list names into ids written onto the
 * record. Process then patches or posts according to its exists flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;
using static Quaberia.Core.RunTime;
using System.ComponentModel;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Task("Import Customers", "Workflow")]
    public class ImportCustomers : B2BWaveBaseImportTask<B2BWaveCustomer>
    {
        /// <summary>
        /// Picks the query field used by Exists and the one field PreValidate requires; the
        /// constructor defaults it to Email.
        /// </summary>
        [Category("Customer Settings")]
        [DisplayName("Match Customers")]
        [Description("Match customer based on email, company name or name. If you provide an <id> element in your data then this will take precedence over this task setting.")]
        public MatchCustomersEnum MatchCustomersOn { get; set; }

        public ImportCustomers() : base("customers")
        {
            Name = "Import Customers";
            MatchCustomersOn = MatchCustomersEnum.Email;
        }

        /// <summary>
        /// Returns true with no request when the record already carries an id. Otherwise it queries
        /// customers.json and, on a hit, writes the found id into record.customer.id, so this call
        /// changes the record as well as answering.
        /// </summary>
        protected override bool Exists(B2BWaveCustomer record)
        {
            // Allow the xml to take precedence and match the id instead
            if (!string.IsNullOrEmpty(record.customer.id))
                return true;

            else
            {
                // Email is the fallback: the switch has no Email case, so Email and any value
                // other than CompanyName or Name query email_eq.
                string matchField = "email_eq";
                string matchedOn = record.customer.email;
                switch (MatchCustomersOn)
                {
                    case MatchCustomersEnum.CompanyName:
                        matchField = "company_name_eq";
                        matchedOn = record.customer.company_name;
                        break;

                    case MatchCustomersEnum.Name:
                        matchField = "name_eq";
                        matchedOn = record.customer.name;
                        break;
                }

                // Builds a one-entry criteria map; for example CompanyName with company_name
                // "Acme" gives the query company_name_eq = Acme against customers.json.
                var criteria = new Dictionary<string, List<string>>();
                criteria.Add(matchField, new List<string>() { matchedOn });
                var responseObject = Client.Get<List<B2BWaveCustomer>>(Resource(record), criteria);
                if (responseObject != null && responseObject.Count > 0)
                {
                    // With several matches the first returned customer wins and its id is used for
                    // the later update; the warning below records which one was picked.
                    record.customer.id = responseObject[0].customer.id;
                    
                    if (responseObject.Count > 1)
                        ActiveWorkflow.Log.Warning($"There was more than one record found at resource {Resource(record)} matching the query {matchField} = {matchedOn}. The first match ({record.customer.id}) found has been selected.");
                    
                    return true;
                }

                else
                    return false;
            }
        }

        /// <summary>
        /// Uses the first non-null of name, company name, email and reference code; ?? skips only
        /// nulls, so an empty name is returned as an empty string rather than falling through to
        /// company name.
        /// </summary>
        protected override string FriendlyIdentifier(B2BWaveCustomer record)
        {
            return record.customer.name ?? record.customer.company_name ?? record.customer.email ?? record.customer.reference_code;
        }

        protected override string Identifier(B2BWaveCustomer record)
        {
            return record.customer.id;
        }

        /// <summary>
        /// The same collection path serves both the match query in Exists and the create call in
        /// Process.
        /// </summary>
        protected override string Resource(B2BWaveCustomer record)
        {
            return $"customers.json";
        }

        /// <summary>
        /// Only the field matching the current MatchCustomersOn setting is checked, and the else-if
        /// chain yields at most one error; the other required fields are left to Validate.
        /// </summary>
        protected override bool PreValidate(B2BWaveCustomer record, out List<string> preValidationErrors)
        {
            preValidationErrors = new List<string>();

            if (MatchCustomersOn == MatchCustomersEnum.Email && string.IsNullOrEmpty(record.customer.email))
                preValidationErrors.Add($"The customer record '{FriendlyIdentifier(record)}' is set to match on {nameof(record.customer.email)} but no value has been provided for that field.");

            else if (MatchCustomersOn == MatchCustomersEnum.CompanyName && string.IsNullOrEmpty(record.customer.company_name))
                preValidationErrors.Add($"The customer record '{FriendlyIdentifier(record)}' is set to match on {nameof(record.customer.company_name)} but no value has been provided for that field.");

            else if (MatchCustomersOn == MatchCustomersEnum.Name && string.IsNullOrEmpty(record.customer.name))
                preValidationErrors.Add($"The customer record '{FriendlyIdentifier(record)}' is set to match on {nameof(record.customer.name)} but no value has been provided for that field.");

            return preValidationErrors.Count == 0;
        }

        /// <summary>
        /// When exists is true the record is patched at customers/{id}.json, relying on the id
        /// supplied in the data or copied in by Exists; otherwise it is posted to customers.json.
        /// The customer returned by the call is wrapped in a new B2BWaveCustomer.
        /// </summary>
        protected override B2BWaveCustomer Process(B2BWaveCustomer record, bool exists)
        {
            var responseObject = new B2BWaveCustomer();

            responseObject.customer = exists ?
                Client.Patch<B2BWaveCustomer, Customer>(UpdateResource(record), record) :
                Client.Post<B2BWaveCustomer, Customer>(Resource(record), record);
            return responseObject;
        }

        /// <summary>
        /// Collects every failing rule instead of stopping at the first, so one record can report
        /// several errors. It also fills vat_group_id and pricelist_id from their names when only
        /// the names are given, so a passing record leaves with ids set.
        /// </summary>
        protected override bool Validate(B2BWaveCustomer record, out List<string> errors)
        {
            errors = new List<string>();
            
            if(string.IsNullOrEmpty(record.customer.email))
                errors.Add($"The customer record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.customer.email)}.");

            if (string.IsNullOrEmpty(record.customer.company_name))
                errors.Add($"The customer record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.customer.company_name)}.");

            if (string.IsNullOrEmpty(record.customer.name))
                errors.Add($"The customer record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.customer.name)}.");

            //  OPTIONAL FIELDS ON THE INCOMING RECORD THAT MUST BE SUPPLIED IN ORDER TO IMPORT CORRECTLY
            if (string.IsNullOrEmpty(record.customer.vat_group_id) && string.IsNullOrEmpty(record.customer.vat_group))
                errors.Add($"The customer record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.customer.vat_group_id)} or {nameof(record.customer.vat_group)}.");
            else if(string.IsNullOrEmpty(record.customer.vat_group_id) && !string.IsNullOrEmpty(record.customer.vat_group))
            {
                // The full VAT group list is fetched with no criteria on every call and filtered
                // here by exact, case-sensitive name; when more than one group shares the name,
                // the first one's id is taken.
                var vatgroups = Client.Get<List<VATGroup>>("vat_groups.json", null);
                if (vatgroups != null && vatgroups.Count > 0)
                {
                    var vatgroup = vatgroups.Where(vg => vg.name.Equals(record.customer.vat_group)).ToList();
                    if (vatgroup != null && vatgroup.Count > 0)
                        record.customer.vat_group_id = vatgroup[0].id;
                    else
                        errors.Add($"There was an issue retrieving the {nameof(record.customer.vat_group_id)} for customer record '{FriendlyIdentifier(record)}'. {$"There were no vat_groups found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.name_eq)} = {record.customer.vat_group}"}.");
                }
                else
                    errors.Add($"There was an issue retrieving the {nameof(record.customer.vat_group_id)} for customer record '{FriendlyIdentifier(record)}'. {$"There were no vat_groups returned from the endpoint vat_groups.json"}.");
            }

            if (string.IsNullOrEmpty(record.customer.pricelist_id) && string.IsNullOrEmpty(record.customer.pricelist))
                errors.Add($"The customer record '{FriendlyIdentifier(record)}' does not have a value for the required field {nameof(record.customer.pricelist_id)} or {nameof(record.customer.pricelist)}.");
            else if(string.IsNullOrEmpty(record.customer.pricelist_id) && !string.IsNullOrEmpty(record.customer.pricelist))
            {
                // Resolved the same way as the VAT group: the whole price list collection is
                // fetched on each call and the first exact name match supplies pricelist_id.
                var pricelists = Client.Get<List<PriceList>>("pricelists.json", null);
                if (pricelists != null && pricelists.Count > 0)
                {
                    var pricelist = pricelists.Where(pl => pl.name.Equals(record.customer.pricelist)).ToList();
                    if (pricelist != null && pricelist.Count > 0)
                        record.customer.pricelist_id = pricelist[0].id;
                    else
                        errors.Add($"There was an issue retrieving the {nameof(record.customer.pricelist_id)} for customer record '{FriendlyIdentifier(record)}'. {$"There were no {nameof(pricelists).ToLower()} found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.name_eq)} = {record.customer.pricelist}"}.");
                }
                else
                    errors.Add($"There was an issue retrieving the {nameof(record.customer.pricelist_id)} for customer record '{FriendlyIdentifier(record)}'. {$"There were no {nameof(pricelists).ToLower()} returned from the endpoint pricelists.json"}.");
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// Builds the per-customer path from the id; for example id 42 gives customers/42.json.
        /// </summary>
        protected override string UpdateResource(B2BWaveCustomer record)
        {
            return $"customers/{record.customer.id}.json";
        }
    }
}
