/*
 * Imports customers from the input file through the upload flow, passing each customer's email as
 * its reference and the chosen match field's name as the field that pairs with quaberia_id in the
 * XML.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Prestashop.Enums;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [Task("Import Customers", "Workflow")]
    [HelpLink("prestashop/import-customers.html")]
    public class UploadCustomers : PrestashopBaseUpload<Customer>
    {
        [Category("Import Settings")]
        [DisplayName("Quaberia Id Match Field")]
        [Description("The field used for matching with the quaberia_id element in your XML.")]
        public CustomersMatchField QuaberiaIdMatchField { get; set; }

        public UploadCustomers() : base("customers")
        {
            Name = "Import Customers";
            // The note field is the default for matching quaberia_id.
            QuaberiaIdMatchField = CustomersMatchField.note;
        }
        
        protected override RestSharpFactory<Customer> InitialiseFactory() => new CustomerFactory(Site);

        /// <summary>
        /// The enum member's name becomes the field name, so the default note gives "note".
        /// </summary>
        protected override string MatchField() => QuaberiaIdMatchField.ToString();

        /// <summary>
        /// The email is the value handed to Upload as the customer's reference.
        /// </summary>
        protected override string Reference(Customer record) => record.email;
    }
}
