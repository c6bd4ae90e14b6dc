using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Extensions;
using Quaberia.Ecommerce.B2BWave.Objects;
using System.ComponentModel;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    /// <summary>
    /// Imports products, matching existing ones by id, or else by code or name depending on
    /// MatchProductsOn.
    /// </summary>
    [Serializable]
    [TaskAttribute("Import Products", "Workflow")]
    [HelpLinkAttribute("b2b-wave/import-products.html")]
    public class ImportProducts : B2BWaveBaseImportTask<Product>
    {
        [Category("Product Settings")]
        [DisplayName("Match Products")]
        [Description("Match product based on code or name. If you provide an <id> element in your data then this will take precedence over this task setting.")]
        public MatchProductsEnum MatchProductsOn
        {
            get;
            set;
        }

        #region Constructors

        public ImportProducts() : base("products")
        {
            this.Name = "Import Products";
        }

        #endregion Constructors

        #region Overridden Methods

        /// <summary>Resource</summary>
        /// <remarks>This is the endpoint used for creating new records for the process being performed</remarks>
        /// <param name="record">Record being processed</param>
        /// <returns>Endpoint resource</returns>
        protected override string Resource(Product record)
        {
            return "products.json";
        }

        /// <summary>
        /// Checks to see if a record already exists
        /// </summary>
        /// <remarks>This method provides a way to check to see if the record already exists. It uses the existing record id and if not it will
        /// look up the record by its code or name, depending on the match setting.</remarks>
        /// <param name="record">The record being processed</param>
        /// <returns>True if the record exists, false if new</returns>
        protected override bool Exists(Product record)
        {
            if (!String.IsNullOrEmpty(record.id))
            {
                return true;
            }

            // Any setting other than Code matches on name.
            string matchExistingField = MatchProductsOn == MatchProductsEnum.Code ? "code_eq" : "name_eq";
            string value = matchExistingField.Equals("code_eq") ? record.code : record.name;
            var filter = new KeyValuePair<string, string>(matchExistingField, value);

            // Client.Exists receives the record by reference, so a match can fill in fields such
            // as the id used by UpdateResource.
            return Client.Exists<Product>(ref record, Resource(record), filter);
        }

        /// <summary>
        /// Returns the friendly identifier for the record being processed
        /// </summary>
        /// <remarks>Default in the base class is to return the same value as the Identifier. This can be overridden however to provide
        /// alternative identifiers to the user.</remarks>
        /// <param name="record">The record being processed</param>
        /// <returns>Friendly identifier e.g. Product code</returns>
        protected override string FriendlyIdentifier(Product record)
        {
            return record.code;
        }

        /// <summary>
        /// Identifier
        /// Provides the task the ability to get a unique identifier for the
        /// record being processed.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <returns>Unique identifier</returns>
        protected override string Identifier(Product record)
        {
            return record.id;
        }

        /// <summary>Update Resource</summary>
        /// <remarks>This is the endpoint that will be used for updating existing records for the process being performed.
        /// By default this is the same endpoint used for creating new records.</remarks>
        /// <param name="record">Record being processed</param>
        /// <returns>Endpoint resource</returns>
        protected override string UpdateResource(Product record)
        {
            return $"products/{record.id}.json";
        }

        /// <summary>
        /// Performs record validation that is not API bound prior to processing the API bound validation checks.
        /// This provides the task the ability to perform basic validation on the records prior to using API resources
        /// to perform validation against the API for values such as customer_id's, product_id's etc.
        /// </summary>
        /// <param name="record">Record being processed</param>
        /// <param name="preValidationErrors">List of errors</param>
        /// <returns>Boolean indicating if Pre Validation was successful or not</returns>
        protected override bool PreValidate(Product record, out List<string> preValidationErrors)
        {
            preValidationErrors = new List<string>();
            // Only the field chosen for matching is required here; a missing name under Code
            // matching is caught later in Validate.
            if (MatchProductsOn == MatchProductsEnum.Code && String.IsNullOrEmpty(record.code))
            {
                preValidationErrors.Add($"The product record '{FriendlyIdentifier(record)}' is set to match on code but no value has been provided for that field.");
            }
            else if (MatchProductsOn == MatchProductsEnum.Name && String.IsNullOrEmpty(record.name))
            {
                preValidationErrors.Add($"The product record '{FriendlyIdentifier(record)}' is set to match on name but no value has been provided for that field.");
            }
            return preValidationErrors.Count == 0;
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
        protected override bool Validate(Product record, out List<string> validationErrors)
        {
            validationErrors = new List<string>();
            // An explicit category_id takes precedence; the category name is only looked up when
            // no id is given.
            if (!record.category_id.HasValue && String.IsNullOrEmpty(record.category))
            {
                validationErrors.Add($"The product record '{FriendlyIdentifier(record)}' does not have a value for the required field category_id or category.");
            }
            else if (!record.category_id.HasValue && !String.IsNullOrEmpty(record.category) && Client.Exists("categories.json", new KeyValuePair<string, string>("name_eq", record.category), out Category category))
            {
                // int.Parse throws if the returned category id is not numeric.
                record.category_id = int.Parse(category.id);
            }
            else if (!record.category_id.HasValue && !String.IsNullOrEmpty(record.category))
            {
                validationErrors.Add($"There was an issue retrieving the category_id for product record '{FriendlyIdentifier(record)}'. {$"There were no categories found matching the query {"name_eq"} = {record.category}"}.");
            }
            if (String.IsNullOrEmpty(record.name))
            {
                validationErrors.Add($"The product record '{FriendlyIdentifier(record)}' does not have a value for the required field name.");
            }
            return validationErrors.Count == 0;
        }

        #endregion Overridden Methods
    }
}
