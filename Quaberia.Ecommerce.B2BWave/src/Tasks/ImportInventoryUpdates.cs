using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    /// <summary>
    /// Workflow task that updates product stock and other product fields, looking the product up by
    /// its code.
    /// </summary>
    [Task("Import Inventory Updates", "Workflow")]
    [HelpLink("b2b-wave/import-inventory-updates.html")]
    public class ImportInventoryUpdates : B2BWaveBaseImportTask<Product>
    {
        public ImportInventoryUpdates() : base("inventory_updates")
        {
            Name = "Import Inventory Updates";
        }

        /// <summary>
        /// Inverts the base result so a record without an id still counts as existing and takes the
        /// update path.
        /// </summary>
        protected override bool Exists(Product record)
        {
            // ID is not required for this API, but calling base.Exists(record) will attempt to query on the presence of ID. When this isn't provided the task will fail on validation. We want to overrule this behaviour so we'll call !base.Exists(record) so that it passes validation.
            return !base.Exists(record);
        }

        protected override string FriendlyIdentifier(Product record)
        {
            return record.code;
        }

        /// <summary>
        /// Quantities go through the separate update_quantity endpoint first; the patch afterwards
        /// sets the remaining fields such as the in stock status.
        /// </summary>
        protected override Product Process(Product record, bool exists)
        {
            // Call update quantity if quantities are present, then call our normal update method to set the 'in stock status'
            if (record.quantities != null && record.quantities.Count() > 0)
            {
                var response = new ProductQuantity();
                response.id = record.id;
                response.product = record;
                Client.Post<ProductQuantity, Product>($"products/update_quantity", response);
            }
            return Client.Patch<Product>(UpdateResource(record), record);
        }

        protected override string Resource(Product record)
        {
            return $"products.json";
        }

        protected override string UpdateResource(Product record)
        {
            return $"products/{record.id}.json";
        }

        protected override bool Validate(Product record, out List<string> errors)
        {
            errors = new List<string>();

            if (string.IsNullOrEmpty(record.code))
                errors.Add("The product does not have a code.");
            else
            {
                // Look up the product and determine if we've got a valid record
                var criteria = new KeyValuePair<string, string>($"{nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.code_eq)}", record.code);
                // The code lookup fills in id, category and name only where the incoming record
                // leaves them empty, so supplied values win.
                if(Client.Exists<Product>(this.Resource(record), criteria, out Product getProductResponse))
                {
                    if (string.IsNullOrEmpty(record.id))
                        record.id = getProductResponse.id;

                    if (!record.category_id.HasValue)
                        record.category_id = getProductResponse.category_id;

                    if (string.IsNullOrEmpty(record.name))
                        record.name = getProductResponse.name;

                    return true;
                }
                else
                    errors.Add($"There was an issue retrieving the {nameof(record.id)} for product record '{FriendlyIdentifier(record)}'. {$"There were no products found matching the query {nameof(B2BWaveGetCriteria.CommonGetCriteriaEnum.code_eq)} = {record.code}"}.");
            }

            return errors.Count == 0;
        }
    }
}
