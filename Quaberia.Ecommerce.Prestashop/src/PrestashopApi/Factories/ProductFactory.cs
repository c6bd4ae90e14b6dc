/*
 * Creates, reads and updates PrestaShop products through the base REST factory, and drives the
 * helper factories that handle each product's combinations, images, stock records, categories,
 * features and option values. Adding a product first sets aside its association lists, then
 * normalises ids, language fields and link rewrite and posts the product. It then attaches images,
 * combinations and stock records using the id the store returned, or one found by reference.
 * Reading a product fetches each association again through its own factory and fills the English
 * text fields from the language lists. Updating copies incoming values onto the fetched store
 * copy, uploads associated items and sends the result through RequestUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories
{
    public class ProductFactory : RestSharpFactory<Product>
    {
        public ProductFactory(Site site) : base(site) { }
        /// <summary>
        /// Adds a product in two phases, because combinations, images and stock records need the
        /// product's store id. The association lists are kept aside before the post and sent
        /// afterwards. The caller's object is changed in place and returned, with its id, default
        /// image and default combination set from the upload results.
        /// </summary>
        protected override Product Add(Product product)
        {
            // When associations is null, every step after the post is skipped, so such a product
            // costs a single request.
            var hasAssociations = product.associations != null;
            // The three lists start empty, so the upload loops after the post do nothing for any
            // group that was absent or dropped.
            var combinations = new List<ProductCombination>();
            var combinationFactory = new ProductCombinationFactory(Site);

            var images = new List<ProductImage>();
            var imageFactory = new ProductImageFactory(Site);

            var stockAvailables = new List<ProductStockAvailable>();
            var stockAvailableFactory = new ProductStockAvailableFactory(Site);

            //seperate out the associations to add once product has been added
            if (hasAssociations) {
                // A group is kept only if the product has a positive id or a reference, since a
                // missing id after the post is recovered by looking the product up by reference.
                // Otherwise the group is dropped with a warning and the product itself is still
                // added.
                if (product.associations.combinations.Count > 0) {
                    if (product.id > 0 || !string.IsNullOrEmpty(product.reference)) {
                        combinations = product.associations.combinations;
                    } else {
                        ActiveWorkflow.Log.Warning("Unable to add combinations to product without a valid id or reference");
                    }
                }
                if (product.associations.images.Count > 0) {
                    if (product.id > 0 || !string.IsNullOrEmpty(product.reference)) {
                        images = product.associations.images;
                    } else {
                        ActiveWorkflow.Log.Warning("Unable to add combinations to product without a valid id or reference");
                    }
                }
                if (product.associations.stock_availables.Count > 0) {
                    if (product.id > 0 || !string.IsNullOrEmpty(product.reference)) {
                        stockAvailables = product.associations.stock_availables;
                    } else {
                        ActiveWorkflow.Log.Warning("Unable to add stock_availables to product without a valid id or reference");
                    }
                }
                // The first category flagged is_default sets id_category_default. If none is
                // flagged, the incoming value stays.
                if (product.associations.categories.Count > 0) {
                    foreach (var productCategory in product.associations.categories) {
                        if (productCategory.is_default) {
                            product.id_category_default = productCategory.id;
                            break;
                        }
                    }
                }
            }

            // The other id fields pass through UpdateIdField before posting. The default
            // combination is zeroed because no combination is stored yet; it is set further down
            // from the uploaded results.
            product.id_category_default = PrestashopHelper.UpdateIdField(product.id_category_default);
            product.id_default_combination = 0;
            product.id_default_image = PrestashopHelper.UpdateIdField(product.id_default_image);
            product.id_manufacturer = PrestashopHelper.UpdateIdField(product.id_manufacturer);
            product.id_shop_default = PrestashopHelper.UpdateIdField(product.id_shop_default);
            product.id_supplier = PrestashopHelper.UpdateIdField(product.id_supplier);
            product.id_tax_rules_group = PrestashopHelper.UpdateIdField(product.id_tax_rules_group);

            // Each language list is built from an empty list plus the product's own values and its
            // English text, not from any copy held by the store.
            product.name = PrestashopHelper.UpdateLanguages(new List<Language>(), product.name, product.english_name);

            product.description = PrestashopHelper.UpdateLanguages(new List<Language>(), product.description, product.english_description);

            product.description_short = PrestashopHelper.UpdateLanguages(new List<Language>(), product.description_short, product.english_description_short);

            //if there is no link rewrite, build it from the name
            if (product.link_rewrite.Count == 0) {
                var linkRewrite = product.english_name;

                if (!string.IsNullOrEmpty(linkRewrite)) {
                    linkRewrite = PrestashopHelper.GetLinkRewrite(product.english_name);
                } else if (product.name.Count > 0) {
                    linkRewrite = PrestashopHelper.GetLinkRewrite(product.name[0].Value);
                } else {
                    throw new Exception("No name provided, please provide a valid product name.");
                }

                product.link_rewrite = PrestashopHelper.SetLanguageFromEnglishValue(linkRewrite, product.link_rewrite);
            }

            // Only the id is taken from the response; every other field keeps the caller's value.
            var prodResponse = base.Add(product);
            product.id = prodResponse.id;

            if (hasAssociations) {
                // The null check has to be explicit because a null id compares false with 0. A
                // missing id is then recovered by looking up the product's reference.
                if(product.id == null || product.id <= 0) {
                    product.id = GetByReference(product.reference).id;
                }

                // If the id is still not positive, all association uploads are skipped and the
                // product is returned without them.
                if (product.id > 0) {

                    // An image needs both a name and a path; the name is what ProductImageFactory
                    // records, so later uploads can match it. A flagged default image sets
                    // id_default_image on the returned object.
                    var newImages = new List<ProductImage>();
                    foreach (var image in images) {
                        if (!string.IsNullOrEmpty(image.name)) {
                            if (!string.IsNullOrEmpty(image.path)) {
                                image.id_product = product.id;
                                // ProductImageFactory.Add throws when the store returns no image
                                // id, which ends this method before any combinations or stock
                                // records are sent.
                                image.id = imageFactory.Add(image.id_product, image.path, image.name);
                                newImages.Add(image);
                                if (image.is_default) {
                                    product.id_default_image = image.id;
                                }
                            } else {
                                ActiveWorkflow.Log.Warning("Quaberia cannot upload an image without a valid path.");
                            }
                        } else {
                            ActiveWorkflow.Log.Warning("Quaberia cannot upload an image without a name as it will be unable to match on future uploads.");
                        }
                    }

                    // Each combination is uploaded with its reference as the matching key, and the
                    // uploaded results replace the association list. The default combination's id
                    // is found by matching references among the results so far. For example, if
                    // the combination with reference "R2" is default, its id comes from the
                    // uploaded item with reference "R2".
                    var newCombinations = new List<ProductCombination>();
                    foreach (var pc in combinations) {
                        pc.id_product = product.id;
                        newCombinations.Add(combinationFactory.Upload(pc, string.Empty, pc.reference));
                        if (pc.is_default) {
                            product.id_default_combination = newCombinations.Where(c => c.reference == pc.reference).FirstOrDefault().id;
                        }
                    }

                    product.associations.combinations = newCombinations;

                    // Stock records are uploaded keyed by their id_product_attribute as text; for
                    // example, 12 is matched as "12". The uploaded results replace the association
                    // list.
                    var newStockAvailables = new List<ProductStockAvailable>();
                    foreach (var soh in stockAvailables) {
                        soh.id_product = product.id;
                        newStockAvailables.Add(stockAvailableFactory.Upload(soh, string.Empty, soh.id_product_attribute.ToString()));
                    }

                    product.associations.stock_availables = newStockAvailables;
                }
            }

            return product;
        }
        /// <summary>
        /// Fetches the product and fills the English text fields from each non-empty language list.
        /// Each association entry is then replaced with the full record fetched by its id. This
        /// makes one extra request per entry, so a product with many combinations costs that many
        /// further calls.
        /// </summary>
        public override Product Get(long? id)
        {
            var product = base.Get(id);

            // An empty language list leaves the matching English field as it came from the store.
            if (product.name.Count > 0) {
                product.english_name = PrestashopHelper.GetEnglishValueFromLanguages(product.name);
            }

            if (product.description.Count > 0) {
                product.english_description = PrestashopHelper.GetEnglishValueFromLanguages(product.description);
            }

            if (product.description_short.Count > 0) {
                product.english_description_short = PrestashopHelper.GetEnglishValueFromLanguages(product.description_short);
            }

            if (product.associations != null) {
                var categoryFactory = new ProductCategoryFactory(Site);
                if (product.associations.categories != null) {
                    for (int i = 0; i < product.associations.categories.Count; i++) {
                        var category = product.associations.categories[i];
                        // A category is replaced by the store's full record, and then its English
                        // name and description are read from that record's language lists.
                        category = categoryFactory.Get(category.id);
                        category.english_name = PrestashopHelper.GetEnglishValueFromLanguages(category.name);
                        category.english_description = PrestashopHelper.GetEnglishValueFromLanguages(category.description);
                        product.associations.categories[i] = category;
                    }
                }

                var combinationFactory = new ProductCombinationFactory(Site);
                if (product.associations.combinations != null) {
                    for (int i = 0; i < product.associations.combinations.Count; i++) {
                        // Combinations and stock records are stored exactly as fetched, with no
                        // English fields filled.
                        product.associations.combinations[i] = combinationFactory.Get(product.associations.combinations[i].id);
                    }
                }
                var productFeatureFactory = new ProductFeatureFactory(Site);
                if (product.associations.product_features != null) {
                    for (int i = 0; i < product.associations.product_features.Count; i++) {
                        // Features and option values get their English name from the fetched
                        // record's name list, the same way categories do.
                        var pf = productFeatureFactory.Get(product.associations.product_features[i].id);
                        pf.english_name = PrestashopHelper.GetEnglishValueFromLanguages(pf.name);
                        product.associations.product_features[i] = pf;
                    }
                }

                var productOptionValueFactory = new ProductOptionValueFactory(Site);
                if (product.associations.product_option_values != null) {
                    for (int i = 0; i < product.associations.product_option_values.Count; i++) {
                        var pov = productOptionValueFactory.Get(product.associations.product_option_values[i].id);
                        pov.english_name = PrestashopHelper.GetEnglishValueFromLanguages(pov.name);
                        product.associations.product_option_values[i] = pov;
                    }
                }

                var stockAvailableFactory = new ProductStockAvailableFactory(Site);
                if (product.associations.stock_availables != null) {
                    for (int i = 0; i < product.associations.stock_availables.Count; i++) {
                        product.associations.stock_availables[i] = stockAvailableFactory.Get(product.associations.stock_availables[i].id);
                    }
                }
            }

            return product;
        }
        /// <summary>
        /// Calls the base GetByFilter directly, so no product is fetched again in detail.
        /// </summary>
        public override List<Product> GetAll()
        {
            return base.GetByFilter(null, false);
        }
        /// <summary>
        /// With detailed set, each listed product is replaced by the full result of Get, including
        /// its associations. The progress reported after item i is i*100/count in integer division,
        /// so four products report 0, 25, 50 and 75.
        /// </summary>
        public override List<Product> GetByFilter(Dictionary<string, string> filter, bool date, bool detailed = false, IProgress progress = null)
        {
            var productList = base.GetByFilter(filter, date);
            if (detailed && productList != null) {
                var productCount = productList.Count;
                if (productCount > 0) {
                    for (int i = 0; i < productCount; i++) {
                        productList[i] = Get(productList[i].id);
                        progress?.Update(Convert.ToInt32((i * 100)) / productCount);
                    }
                }
            }
            return productList;
        }
        /// <summary>
        /// Reference names the field used for reference lookups such as GetByReference in Add, and
        /// Resource gives the REST path segment.
        /// </summary>
        public override string Reference()
        {
            return "reference";
        }
        public override string Resource()
        {
            return "products";
        }
        /// <summary>
        /// Copies the incoming product onto presta, the store's copy, then uploads images,
        /// combinations and stock records and sends presta through RequestUpdate. Scalar fields go
        /// through UpdateField with the stored value first and the incoming value second. Id fields
        /// are set from the incoming product alone, so the stored ids are replaced on every update.
        /// </summary>
        protected override Product Update(Product product, Product presta) {
            //general
            presta.active = (int)PrestashopHelper.UpdateField(presta.active, product.active);
            presta.advanced_stock_management = (int)PrestashopHelper.UpdateField(presta.advanced_stock_management, product.advanced_stock_management);
            presta.available_for_order = (int)PrestashopHelper.UpdateField(presta.available_for_order, product.available_for_order);
            presta.location = (string)PrestashopHelper.UpdateField(presta.location, product.location);
            presta.price = (decimal)PrestashopHelper.UpdateField(presta.price, product.price);
            presta.reference = (string)PrestashopHelper.UpdateField(presta.reference, product.reference);
            presta.supplier_reference = (string)PrestashopHelper.UpdateField(presta.supplier_reference, product.supplier_reference);
            presta.upc = (string)PrestashopHelper.UpdateField(presta.upc, product.upc);
            presta.show_price = (int)PrestashopHelper.UpdateField(presta.show_price, product.show_price);
            presta.name = PrestashopHelper.UpdateLanguages(presta.name, product.name, product.english_name);
            presta.description = PrestashopHelper.UpdateLanguages(presta.description, product.description, product.english_description);
            presta.description_short = PrestashopHelper.UpdateLanguages(presta.description_short, product.description_short, product.english_description_short);
            presta.id_default_image = PrestashopHelper.UpdateIdField(product.id_default_image);
            presta.id_category_default = PrestashopHelper.UpdateIdField(product.id_category_default);
            presta.id_default_combination = PrestashopHelper.UpdateIdField(product.id_default_combination);
            presta.id_manufacturer = PrestashopHelper.UpdateIdField(product.id_manufacturer);
            presta.id_shop_default = PrestashopHelper.UpdateIdField(product.id_shop_default);
            presta.id_supplier = PrestashopHelper.UpdateIdField(product.id_supplier);
            presta.id_tax_rules_group = PrestashopHelper.UpdateIdField(product.id_tax_rules_group);

            //associations
            if (product.associations != null) {
                // The category, feature and option value lists pass through UpdateField as whole
                // lists. After that, the default category is picked from the incoming categories.
                presta.associations.categories = (List<ProductCategory>)PrestashopHelper.UpdateField(presta.associations.categories, product.associations.categories);
                presta.associations.product_features = (List<ProductFeature>)PrestashopHelper.UpdateField(presta.associations.product_features, product.associations.product_features);
                presta.associations.product_option_values = (List<ProductOptionValue>)PrestashopHelper.UpdateField(presta.associations.product_option_values, product.associations.product_option_values);

                // The first incoming category flagged is_default overrides the id_category_default
                // set above.
                if (product.associations.categories.Count > 0) {
                    foreach (var productCategory in product.associations.categories) {
                        if (productCategory.is_default) {
                            presta.id_category_default = productCategory.id;
                            break;
                        }
                    }
                }

                // Unlike Add, an image here must also exist on disk, and it goes through Upload.
                // Upload replaces an image already recorded under the same name instead of adding
                // a second one.
                if (product.associations.images.Count > 0) {
                    var factory = new ProductImageFactory(Site);
                    for (int i = 0; i < product.associations.images.Count; i++) {
                        var image = product.associations.images[i];
                        if (!string.IsNullOrEmpty(image.name)) {
                            if (!string.IsNullOrEmpty(image.path) && System.IO.File.Exists(image.path)) {
                                image.id_product = presta.id;
                                image.id = factory.Upload(image.id_product, null, image.path, image.name);
                                if (image.is_default) {
                                    presta.id_default_image = image.id;
                                }
                            } else {
                                ActiveWorkflow.Log.Warning("Quaberia cannot upload an image without a valid path.");
                            }
                        } else {
                            ActiveWorkflow.Log.Warning("Quaberia cannot upload an image without a name as it will be unable to match on future uploads.");
                        }
                    }
                }

                // Before each combination is uploaded, its own images are resolved to store ids. A
                // name already recorded for this workflow reuses that id; otherwise the file is
                // added if it exists on disk. Images without a name are skipped with a warning.
                if (product.associations.combinations.Count > 0) {
                    var newCombinations = new List<ProductCombination>();
                    var factory = new ProductCombinationFactory(Site);
                    for (int i = 0; i < product.associations.combinations.Count; i++) {
                        var pc = product.associations.combinations[i];
                        pc.id_product = presta.id;

                        if (pc.associations != null && pc.associations.images.Count > 0) {
                            var pcImageFactory = new ProductImageFactory(Site);
                            foreach (var pcIm in pc.associations.images) {
                                if (!string.IsNullOrEmpty(pcIm.name)) {
                                    // The lookup uses the ProductImage type name, the image name
                                    // and the active workflow.
                                    var id = Truth.GetInternalId(typeof(ProductImage).ToString(), pcIm.name, ActiveWorkflow.Id);
                                    if (!string.IsNullOrEmpty(id)) {
                                        pcIm.id = Convert.ToInt64(id);
                                    } else if (!string.IsNullOrEmpty(pcIm.path) && System.IO.File.Exists(pcIm.path)) {
                                        pcIm.id = pcImageFactory.Add(presta.id, pcIm.path, pcIm.name);
                                    } else {
                                        ActiveWorkflow.Log.Warning("Quaberia cannot upload an image for a combination without a valid path.");
                                    }
                                } else {
                                    ActiveWorkflow.Log.Warning("Quaberia cannot upload an image for a combination without a name as it will be unable to match on future uploads.");
                                }
                            }
                        }

                        // The default combination's id is found by matching reference among the
                        // uploaded results, as in Add.
                        newCombinations.Add(factory.Upload(pc, string.Empty, pc.reference));
                        if (pc.is_default) {
                            presta.id_default_combination = newCombinations.Where(comb => comb.reference == pc.reference).FirstOrDefault().id;
                        }
                    }
                }

                //stock availables
                if (product.associations.stock_availables.Count > 0) {
                    var newSoh = new List<ProductStockAvailable>();
                    var factory = new ProductStockAvailableFactory(Site);
                    for (int i = 0; i < product.associations.stock_availables.Count; i++) {
                        var soh = product.associations.stock_availables[i];
                        soh.id_product = presta.id;

                        newSoh.Add(factory.Upload(soh, string.Empty, soh.id_product_attribute.ToString()));
                    }
                }
            }

            // The stored copy is sent with the default image, category and combination ids
            // gathered above, and the store's reply is returned.
            return RequestUpdate(presta);
        }
    }
}
