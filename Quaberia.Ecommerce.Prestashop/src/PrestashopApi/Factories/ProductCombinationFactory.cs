/*
 * Handles product combinations through the "combinations" resource, keyed by reference. Exists
 * looks a combination up by id, then by product id and reference, while Get expands each option
 * value into a full record with its English name. GetByFilter can refetch each result in detail,
 * and Update merges id_product, quantity, price, reference and other fields before sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class ProductCombinationFactory : RestSharpFactory<ProductCombination>
    {
        public ProductCombinationFactory(Site site) : base(site) { }

        /// <summary>
        /// Tries the id first, then a filter on record.id_product and record.reference taking the
        /// first match. The second lookup runs only when id_product is positive and the reference
        /// argument is non-empty. On false, presta is still the record if neither lookup ran,
        /// otherwise it is null.
        /// </summary>
        public override bool Exists(ProductCombination record, string quaberiaIdField, string reference, out ProductCombination presta)
        {
            presta = record;
            if (record.id > 0) {  //double check it exists
                if (record.id > 0) {
                    presta = this.Get(record.id);
                    if (presta != null)
                        return true;
                }
            }
            if (record.id_product > 0 && !string.IsNullOrEmpty(reference)) { 
                var filters = new Dictionary<string, string>();
                filters.Add("id_product", record.id_product.ToString());
                filters.Add("reference", record.reference);
                presta = this.GetByFilter(filters, false).FirstOrDefault();
                if (presta != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// One extra request per option value; each stub is replaced by its full record with
        /// english_name taken from its language list.
        /// </summary>
        public override ProductCombination Get(long? id)
        {
            ProductCombination productCombination = base.Get(id);
            if (productCombination.associations != null)
            {
                var optionValues = new ProductOptionValueFactory(Site);
                if (productCombination.associations.product_option_values != null)
                {
                    for (int i = 0; i < productCombination.associations.product_option_values.Count; i++)
                    {
                        var ov = optionValues.Get(productCombination.associations.product_option_values[i].id);
                        ov.english_name = PrestashopHelper.GetEnglishValueFromLanguages(ov.name);
                        productCombination.associations.product_option_values[i] = ov;
                    }
                }
            }
            return productCombination;
        }

        public override List<ProductCombination> GetAll()
        {
            // Calls the base filter directly, so combinations come back without expanded option
            // values.
            return base.GetByFilter(null, false);
        }

        /// <summary>
        /// With detailed set, each combination is refetched through Get; progress is integer
        /// i*100/count, for 5 items 0, 20, 40, 60, 80.
        /// </summary>
        public override List<ProductCombination> GetByFilter(Dictionary<string, string> filter, bool date, bool detailed = false, Quaberia.Core.Interfaces.IProgress progress = null)
        {
            var productCombinations = base.GetByFilter(filter, date);
            if (detailed && productCombinations != null)
            {
                var count = productCombinations.Count;
                if (count > 0) {
                    for (int i = 0; i < count; i++) {
                        productCombinations[i] = this.Get(productCombinations[i].id);
                        progress?.Update(Convert.ToInt32(i*100)/count);
                   }
                }
            }
            return productCombinations;
        }

        public override string Reference()
        {
            return "reference";
        }

        public override string Resource()
        {
            return "combinations";
        }

        /// <summary>
        /// Only the listed fields are merged through UpdateField; associations are not sent
        /// differently from what presta already holds.
        /// </summary>
        protected override ProductCombination Update(ProductCombination record, ProductCombination presta)
        {
            presta.id_product = (long)PrestashopHelper.UpdateField(presta.id_product, record.id_product);
            presta.minimal_quantity = (string)PrestashopHelper.UpdateField(presta.minimal_quantity, record.minimal_quantity);
            presta.price = (string)PrestashopHelper.UpdateField(presta.price, record.price);
            presta.quantity = (string)PrestashopHelper.UpdateField(presta.quantity, record.quantity);
            presta.reference = (string)PrestashopHelper.UpdateField(presta.reference, record.reference);
            presta.upc = (string)PrestashopHelper.UpdateField(presta.upc, record.upc);
            presta.weight = (string)PrestashopHelper.UpdateField(presta.weight, record.weight);
            presta.wholesale_price = (string)PrestashopHelper.UpdateField(presta.wholesale_price, record.wholesale_price);
            return RequestUpdate(presta);
        }
    }
}
