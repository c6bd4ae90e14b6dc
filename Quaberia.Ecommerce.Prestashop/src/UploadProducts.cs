/*
 * Imports products from the input file through the upload flow, sending each product's reference
 * field as its reference and the chosen match field's name along with it.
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
    [Task("Import Products", "Workflow")]
    [HelpLink("prestashop/import-products.html")]
    public class UploadProducts : PrestashopBaseUpload<Product>
    {
        [Category("Import Settings")]
        [DisplayName("Quaberia Id Match Field")]
        [Description("The field used for matching with the quaberia_id element in your XML.")]
        public ProductsMatchField QuaberiaIdMatchField { get; set; }

        public UploadProducts() : base("products")
        {
            Name = "Import Products";
            // Products match quaberia_id against the name field unless the user picks another
            // field.
            QuaberiaIdMatchField = ProductsMatchField.name;
        }

        protected override RestSharpFactory<Product> InitialiseFactory() => new ProductFactory(Site);

        /// <summary>
        /// The member name is passed as text, so the default gives "name".
        /// </summary>
        protected override string MatchField() => QuaberiaIdMatchField.ToString();

        protected override string Reference(Product record) => record.reference;
    }
}
