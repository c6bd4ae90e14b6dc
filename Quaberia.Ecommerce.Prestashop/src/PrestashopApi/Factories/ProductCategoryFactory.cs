/*
 * Maps product categories to the "categories" resource with root element "category" and Name as
 * reference. Update writes the English name and description into their language lists, merges them
 * with active, id_parent and is_root_category through UpdateField, and sends the request.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class ProductCategoryFactory: RestSharpFactory<ProductCategory>
    {
        private ProductCategory ProductCategory = new ProductCategory();
        public ProductCategoryFactory(Site site): base(site) { }

        public override string Reference()
        {
            return "Name";
        }
        
        public override string Resource()
        {
            return "categories";
        }

        public override string RootElement()
        {
            return "category";
        }

        protected override ProductCategory Update(ProductCategory record, ProductCategory presta)
        {
            // The English values are merged into the language lists before comparison, so they
            // take part in the update.
            record.name = PrestashopHelper.SetLanguageFromEnglishValue(record.english_name, record.name);
            presta.name = (List<Language>)PrestashopHelper.UpdateField(presta.name, record.name);
            record.description = PrestashopHelper.SetLanguageFromEnglishValue(record.english_description, record.description);
            presta.description = (List<Language>)PrestashopHelper.UpdateField(presta.description, record.description);
            presta.active = (int)PrestashopHelper.UpdateField(presta.active, record.active);
            presta.id_parent = (long)PrestashopHelper.UpdateField(presta.id_parent, record.id_parent);
            presta.is_root_category = (int)PrestashopHelper.UpdateField(presta.is_root_category, record.is_root_category);
            return this.RequestUpdate(presta);
        }
    }
}
