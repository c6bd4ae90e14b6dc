using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.Ekm.Objects;
using ConnectionException = Quaberia.Core.Objects.ConnectionException;
using Product = Quaberia.Ecommerce.Ekm.Objects.Product;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    /// <summary>
    /// Imports products and variants. Variants have no resource of their own; they are read and
    /// written under products/{id}/variants.
    /// </summary>
    [Task("Import Products", "Workflow")]
    [HelpLink("ekm/import-products.html")]
    public class ImportProducts : EkmImportBase<Product>
    {
        public ImportProducts() :
            base("products")
        {
            Name = "Import Products";
        }

        protected override string GetResource()
        {
            return "products";
        }

        /// <summary>
        /// True when the record has a variant list or its own variant combinations. Either one
        /// sends it down the variant path in PreValidateRecord and makes MatchRecord return null.
        /// </summary>
        private bool HasVariantInformation(Product product)
        {
            //Did they specify product variants or variant combinations
            return product?.Variants?.Length > 0 || product?.VariantCombinations?.Length > 0;
        }

        /// <summary>
        /// Copies the variant-scope fields of a flat product record into a new variant. The variant
        /// keeps the product's Id, so callers must reset or re-resolve it before using it as a
        /// variant id.
        /// </summary>
        private ProductVariant GetProductVariantFromProduct(Product product)
        {
            ProductVariant variant = new ProductVariant
            {
                Id = product.Id,
                Condition = product.Condition,
                ExternalId = product.ExternalId,
                Gtin = product.Gtin,
                Live = product.Live,
                Mpn = product.Mpn,
                NumberInStock = product.NumberInStock,
                Price = product.Price,
                ProductCode = product.ProductCode,
                IsDefaultVariant = product.IsDefaultVariant,
                VariantCombinations = product.VariantCombinations,
                RecordOperationType = product.RecordOperationType
            };
            return variant;

        }

        /// <summary>
        /// Clears the fields copied by GetProductVariantFromProduct, so that they are only sent on
        /// the variant and not also on the parent product. ProductCode and Id stay on the product.
        /// </summary>
        private void FlattenVariantPropertiesOnProduct(Product product)
        {

            //Flatten out all variant scope data
            product.Condition = null;
            product.ExternalId = null;
            product.Gtin = null;
            product.Live = null;
            product.Mpn = null;
            product.NumberInStock = null;
            product.Price = null;
            product.VariantCombinations = null;
        }

        /// <summary>
        /// Returns the one existing variant whose combinations contain every name/choice pair of
        /// the given variant, or null. Null is also returned for an empty list, for no
        /// combinations, and when several variants match.
        /// </summary>
        private ProductVariant MatchVariantOnCombinations(IEnumerable<ProductVariant> productVariants, ProductVariant productVariant)
        {
            // A variant with no combinations can never be matched by this method.
            if (productVariants != null && productVariants.Count() > 0 && productVariant.VariantCombinations != null)
            {
                // Each pass keeps only the variants that also have this name/choice pair. For
                // example, Size=M then Colour=Red narrows {M/Red, M/Blue, L/Red} to {M/Red}.
                foreach (var variantCombination in productVariant?.VariantCombinations)
                {
                    // This is a deferred LINQ chain. Each Count() below re-evaluates every filter
                    // added so far.
                    productVariants = productVariants?.Where(v => v.VariantCombinations?.Where(vc => vc.VariantChoice == variantCombination.VariantChoice && vc.VariantName == variantCombination.VariantName).Count() > 0);
                    // Stop as soon as nothing is left; no later pair can bring a candidate back.
                    if (productVariants == null || productVariants.Count() == 0)
                    {
                        break;
                    }

                }
                // Only a single match is accepted. Two or more candidates are ambiguous and give
                // null.
                if (productVariants != null && productVariants.Count() == 1)
                {
                    ProductVariant matchingProductVariant = productVariants.First();
                    // Checks again that every requested pair is present on the chosen variant
                    // before returning it.
                    foreach (var variantCombination in productVariant?.VariantCombinations)
                    {
                        if (!matchingProductVariant.VariantCombinations.Any(vc => vc.VariantName == variantCombination.VariantName && vc.VariantChoice == variantCombination.VariantChoice))
                        {
                            return null;
                        }
                    }
                    return matchingProductVariant;
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the combination names used by any existing variant that the new variant leaves
        /// out. For example, if existing variants use Size and Colour and the input gives only
        /// Size, the result is ["Colour"]. If there are no existing variants, the result is empty.
        /// </summary>
        private List<string> GetMissingRequiredProductCombinations(IEnumerable<ProductVariant> existingVariants, ProductVariant productVariant)
        {
            List<string> missingVariantCombinations = new List<string>();

            //Find other variants on the product and build a unique list of VariantCombination names
            //to evaluate against
            IEnumerable<string> variantCombinationNames = existingVariants?.Where(v => v?.VariantCombinations != null).SelectMany(v => v.VariantCombinations)?.Select(vc => vc.VariantName)?.Distinct();

            if (variantCombinationNames != null && variantCombinationNames.Count() > 0)
            {
                foreach (var variantCombination in variantCombinationNames)
                {
                    if (!productVariant.VariantCombinations.Any(vc => vc.VariantName == variantCombination))
                    {
                        missingVariantCombinations.Add(variantCombination);
                    }
                }
            }

            return missingVariantCombinations;
        }

        /// <summary>
        /// Fetches a product by id. Null or non-positive ids give null without a call.
        /// </summary>
        private Product GetProductById(long? productId)
        {
            // Ids of zero or below are treated as "no id" and are not requested.
            if (productId.HasValue && productId.Value > 0)
            {
                try
                {
                    var getProductResponse = Client.Get<Product>($"{GetResource()}/{productId.Value}");
                    if (getProductResponse != null && getProductResponse.Data != null)
                    {
                        return getProductResponse.Data;
                    }
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Fetches a single variant under its parent product. Returns null when either id is
        /// missing or the request fails for a reason other than the connection.
        /// </summary>
        private ProductVariant GetProductVariantById(long? productId, long? variantId)
        {
            if (productId.HasValue && variantId.HasValue)
            {
                try
                {
                    var getProductResponse = Client.Get<ProductVariant>($"{GetResource()}/{productId.Value}/variants/{variantId.Value}");
                    if (getProductResponse != null && getProductResponse.Data != null)
                    {
                        return getProductResponse.Data;
                    }
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// This method looks for a matching product. We match like this because SEO hosting
        /// handles variants with a hash in the prodcut code internally... So if you have a product
        /// called Case and then a variant on that called XYZ, they would be called Case and Case - XYX
        /// internally within ekm so we just match by parent.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private long? MatchProduct(Product product, out Product existingProduct, out bool isVariantOnEkm, out ProductVariant existingProductVariant)
        {
            // productId is set only by the product-code search. A match found by Id leaves it null
            // even though existingProduct is filled in.
            long? productId = null;
            existingProduct = null;
            isVariantOnEkm = false;
            existingProductVariant = null;
            if (product.Id.HasValue)
            {
                // An explicit Id must exist. It is not silently replaced by a product-code match.
                existingProduct = GetProductById(product.Id);
                if (existingProduct == null)
                {
                    throw new Exception($"Id {product.Id} was specified but no matching record was found");
                }
            }
            if (existingProduct == null && !string.IsNullOrWhiteSpace(product.ProductCode))
            {
                //Need to look for a product and then get the attributes, see if they are part of an
                //existing variant
                productId = Search<Product>(GetResource(), $"product_code eq '{product.ProductCode}' and parent_product_id eq 0", out existingProduct);
            }

            if (existingProduct != null)
            {
                // The code is copied to a local before the lambda, so the lookup compares against
                // the existing product's code, not the input's.
                string productCode = existingProduct.ProductCode;
                isVariantOnEkm = existingProduct?.Variants?.Length > 0;
                // Picks the variant that carries the same code as its parent, if there is one.
                existingProductVariant = existingProduct?.Variants?.FirstOrDefault(pv => pv.ProductCode == productCode);
            }

            return productId;
        }

        /// <summary>
        /// Matches a variant against the API as it should always exists as own record even within the scope of a product
        /// so we can just search directly for it.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private long? MatchProductVariant(ProductVariant productVariant, out Product existingProduct, out bool isVariantOnEkm, out ProductVariant existingProductVariant)
        {
            // Returns the parent product id of the matched variant, or null. existingProduct is
            // loaded from that parent.
            long? productId = null;
            long? variantId = null;
            existingProduct = null;
            isVariantOnEkm = false;
            existingProductVariant = null;
            if (productVariant.Id.HasValue)
            {
                // parent_product_id gt 0 limits both searches to variants, so a top-level product
                // with the same id or code is never matched here.
                variantId = Search<ProductVariant>("variants", $"id eq '{productVariant.Id.Value}' and parent_product_id gt 0", out existingProductVariant);
            }
            // The product code is only tried when the id search found nothing.
            if (existingProductVariant == null && !string.IsNullOrWhiteSpace(productVariant.ProductCode))
            {
                variantId = Search<ProductVariant>("variants", $"product_code eq '{productVariant.ProductCode}' and parent_product_id gt 0", out existingProductVariant);
            }
            // Both a search result id and a record are needed before the variant is treated as
            // existing on the platform.
            if (variantId.HasValue && existingProductVariant != null)
            {
                isVariantOnEkm = true;
                productId = existingProductVariant.ParentProductId;
                existingProduct = GetProductById(existingProductVariant.ParentProductId);
            }
            return productId;
        }

        /// <summary>
        /// Fills every input field that is null from the stored product, so that a partial update
        /// still sends the fields the API requires. Fields the input already set are kept.
        /// </summary>
        private void PopulateRequiredProductValues(Product inputProduct, Product existingProduct)
        {
            MapQuaberiaValueToEkmValue(() => existingProduct.Name, () => inputProduct.Name, (value) => inputProduct.Name = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.NumberInStock, () => inputProduct.NumberInStock, (value) => inputProduct.NumberInStock = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.Price, () => inputProduct.Price, (value) => inputProduct.Price = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.Rrp, () => inputProduct.Rrp, (value) => inputProduct.Rrp = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.ChargeDelivery, () => inputProduct.ChargeDelivery, (value) => inputProduct.ChargeDelivery = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.SpecialOffer, () => inputProduct.SpecialOffer, (value) => inputProduct.SpecialOffer = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.ProductWeight, () => inputProduct.ProductWeight, (value) => inputProduct.ProductWeight = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.CanBeAddedToCart, () => inputProduct.CanBeAddedToCart, (value) => inputProduct.CanBeAddedToCart = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.TaxApplicable, () => inputProduct.TaxApplicable, (value) => inputProduct.TaxApplicable = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.Live, () => inputProduct.Live, (value) => inputProduct.Live = value);
            MapQuaberiaValueToEkmValue(() => existingProduct.TotalProductStock, () => inputProduct.TotalProductStock, (value) => inputProduct.TotalProductStock = value);
        }

        /// <summary>
        /// Same as PopulateRequiredProductValues, but for the variant fields the API requires,
        /// including ParentProductId.
        /// </summary>
        private void PopulateRequiredProductVariantValues(ProductVariant inputProductVariant, ProductVariant existingProductVariant)
        {
            MapQuaberiaValueToEkmValue(() => existingProductVariant.ParentProductId, () => inputProductVariant.ParentProductId, (value) => inputProductVariant.ParentProductId = value);
            MapQuaberiaValueToEkmValue(() => existingProductVariant.Rrp, () => inputProductVariant.Rrp, (value) => inputProductVariant.Rrp = value);
            MapQuaberiaValueToEkmValue(() => existingProductVariant.IsDefaultVariant, () => inputProductVariant.IsDefaultVariant, (value) => inputProductVariant.IsDefaultVariant = value);
            MapQuaberiaValueToEkmValue(() => existingProductVariant.NumberInStock, () => inputProductVariant.NumberInStock, (value) => inputProductVariant.NumberInStock = value);
            MapQuaberiaValueToEkmValue(() => existingProductVariant.Price, () => inputProductVariant.Price, (value) => inputProductVariant.Price = value);
            MapQuaberiaValueToEkmValue(() => existingProductVariant.Live, () => inputProductVariant.Live, (value) => inputProductVariant.Live = value);
        }

        /// <summary>
        /// Only writes when the input value is null. The stored value is read lazily, so it is read
        /// only in that case, and it is converted to the input's type.
        /// </summary>
        private void MapQuaberiaValueToEkmValue<EkmValueType, QuaberiaValueType>(Func<EkmValueType> getEkmValue, Func<QuaberiaValueType> getQuaberiaValue, Action<QuaberiaValueType> setQuaberiaValue)
        {
            Type quaberiaType = typeof(QuaberiaValueType);
            Type ekmType = typeof(EkmValueType);

            var quaberiaValue = getQuaberiaValue.Invoke();
            if (quaberiaValue == null)
            {
                var ekmValue = getEkmValue.Invoke();
                setQuaberiaValue.Invoke(ChangeType<QuaberiaValueType, EkmValueType>(ekmValue));
            }
        }

        /// <summary>
        /// Typed wrapper over ChangeType. A null result cast to a value type would throw, so
        /// callers pass nullable target types.
        /// </summary>
        protected TargetType ChangeType<TargetType, SourceType>(SourceType value)
        {
            return (TargetType)ChangeType(value, typeof(TargetType));
        }

        /// <summary>
        /// Converts through the string form of the value. Null input or a null target gives null.
        /// </summary>
        protected object ChangeType(object value, Type targetType)
        {
            //Try to convert the value to the target type
            object converted = null;
            if (value != null && targetType != null)
            {
                // Enums are matched by member name, not by number. For example, "Upsert" converts
                // but "2" does not unless a member prints as "2". No match throws.
                if (targetType.IsEnum)
                {
                    string valueAsString = value.ToString();

                    Array enumValues = targetType.GetEnumValues();

                    foreach (var item in enumValues)
                    {
                        if (item.ToString() == valueAsString.ToString())
                        {
                            converted = item;
                            break;
                        }
                    }
                    if (converted == null)
                    {
                        throw new Exception($"An error occurred while trying to find the value {valueAsString}");
                    }
                }
                else
                {
                    // Parsing uses the current culture. Types not listed are returned unchanged,
                    // with no conversion.
                    switch (targetType.Name)
                    {
                        case "DateTime":
                            converted = DateTime.Parse(value.ToString());
                            break;
                        case "Decimal":
                            converted = decimal.Parse(value.ToString());
                            break;
                        case "Boolean":
                            converted = bool.Parse(value.ToString());
                            break;
                        case "Int32":
                            converted = int.Parse(value.ToString());
                            break;
                        case "String":
                            converted = value.ToString();
                            break;
                        default:
                            converted = value;
                            break;
                    }
                }
            }

            return converted;
        }

        /// <summary>
        /// Resolves ids for the product and its variants, fills required fields from stored
        /// records, and records validation errors. Returns false if any error was added to the
        /// product or a variant.
        /// </summary>
        protected override bool PreValidateRecord(Product record)
        {
            bool isValid = true;

            //Did they specify product variants or variant combinations
            bool hasVariantInformation = HasVariantInformation(record);
            //Determine what this is and set Id as appropriate, default to existing Product record
            //or existing Product Variant
            Product existingProduct = null;
            bool isVariantOnEkm = false;
            ProductVariant existingProductVariant = null;

            // Without variant data, the record may still be a single variant given in product
            // form. It is first looked up as a product, then as a variant by id or code.
            if (!hasVariantInformation)
            {
                record.Id = GetRecordId(record);
                //Did they set the id, if yes try and find it
                if (record.Id.HasValue)
                {
                    existingProduct = GetProductById(record.Id);
                }

                //If we didn't find by product guess by variant code
                if (existingProduct == null)
                {
                    ProductVariant productVariant = GetProductVariantFromProduct(record);
                    // The variant copy carries the product's Id, so it is resolved again with the
                    // variant rules before matching.
                    productVariant.Id = GetRecordId(productVariant);
                    long? parentProductId = MatchProductVariant(productVariant, out existingProduct, out isVariantOnEkm, out existingProductVariant);
                    // Only a hit with a non-zero parent is treated as a variant. The record is
                    // then rewritten as its parent product holding that one variant.
                    if (existingProductVariant != null && existingProductVariant?.ParentProductId != 0)
                    {
                        // A given id that resolves to a different variant, matched by code, is
                        // rejected rather than redirected.
                        if (productVariant.Id != null && productVariant.Id != existingProductVariant.Id)
                        {
                            throw new QuaberiaException($"Failed to find a product or variant with id {productVariant.Id.Value}, if you would like to fallback to matching via product code, do not specify an id.");
                        }
                        //Flatten out
                        FlattenVariantPropertiesOnProduct(record);
                        // From here on, the record stands for the parent product, and the input
                        // fields travel on the variant.
                        record.Id = existingProductVariant.ParentProductId;
                        productVariant.Id = existingProductVariant.Id;

                        // Stored combinations are reused, so that later combination matching in
                        // UploadRelatedData can still find this variant.
                        if (productVariant.VariantCombinations == null)
                        {
                            productVariant.VariantCombinations = existingProductVariant.VariantCombinations;
                        }

                        PopulateRequiredProductVariantValues(productVariant, existingProductVariant);
                        //Try and push this into the record
                        record.Variants = record.Variants.Add(new[] { productVariant });
                    }
                }
            }
            else if (hasVariantInformation)
            {
                //First lets do some evaluation of the variant list. THIS SHOULD BE SEPERATE TASK, but EKM doesnt have a seperate resource URI for variants i.e. you access them through 'products(/variants)' 
                //This also means that we update this as a product if they specify a "Product" with variant combinations to simplify dealing with variants, but this could
                //just be a single variant... its just a way of collapsing variant specific fields down so they can be written in the same transaction
                if (record?.VariantCombinations?.Length > 0)
                {
                    _log.Debug($"VariantCombinations provided on {GetFriendlyRecordIdentifier(record)} so it will be treated as a variant");
                    ProductVariant productVariant = record.Variants?.FirstOrDefault(pv => pv.ProductCode == record.ProductCode);
                    if (productVariant == null)
                    {
                        productVariant = GetProductVariantFromProduct(record);
                        List<ProductVariant> variants = record?.Variants?.ToList();
                        if (variants == null)
                        {
                            variants = new List<ProductVariant>();
                        }
                        variants.Add(productVariant);
                        record.Variants = variants.ToArray();
                    }
                    // The record's Id becomes its parent id, which may be null and then resolved
                    // below.
                    record.Id = record.ParentProductId;
                    FlattenVariantPropertiesOnProduct(record);
                }

                //Match and validate what the Product Variant ids relates to and whether the Ids/StockCodes provided make sense
                if (record?.Variants?.Length > 0)
                {
                    foreach (var productVariant in record?.Variants)
                    {
                        //Set Id before match if possible to make it more accurate
                        if (productVariant.Id == null && !string.IsNullOrEmpty(productVariant.ExternalId))
                        {
                            // A lookup result that does not parse as a number is ignored, and the
                            // variant then falls back to ProductCode.
                            if (long.TryParse(Truth.GetInternalId(productVariant, productVariant.ExternalId, Parent.Id), out long id))
                            {
                                productVariant.Id = id;
                            }
                        }
                        //If there is no Id at this point and no product code for this variant, its an error
                        if (productVariant.Id == null && string.IsNullOrWhiteSpace(productVariant.ProductCode))
                        {
                            isValid = false;
                            productVariant.Errors.Add(new Error { Message = "You must specify either an Id or a ProductCode to process a variant" });
                        }
                    }
                }

                //Try and match Parent Product as well
                long? parentProductId = (record?.Id == null ? record?.Variants?.FirstOrDefault(pv => pv.ParentProductId != null)?.ParentProductId : record.Id);
                if (parentProductId == null)
                {
                    parentProductId = GetRecordId(record);
                }
                if (record?.Variants?.Length > 0)
                {
                    foreach (var productVariant in record?.Variants)
                    {
                        long? productVariantParentProductId = MatchProductVariant(productVariant, out existingProduct, out isVariantOnEkm, out existingProductVariant);
                        // The first variant that resolves to a parent sets the parent id. Later
                        // variants are checked against it below.
                        if (parentProductId == null && productVariantParentProductId != null)
                        {
                            parentProductId = productVariantParentProductId;
                            _log.Debug($"Existing ParentProductId found for {existingProductVariant.GetFriendlyRecordIdentifier()}");
                        }

                        if (existingProductVariant != null)
                        {
                            _log.Debug($"Existing {existingProductVariant.GetFriendlyRecordIdentifier()} found");

                            if (productVariant.VariantCombinations == null)
                            {
                                productVariant.VariantCombinations = existingProductVariant.VariantCombinations;
                            }

                            // An id the caller set is kept. Only a missing id is taken from the
                            // match.
                            if (productVariant.Id == null)
                            {
                                productVariant.Id = existingProductVariant.Id;
                            }

                            PopulateRequiredProductVariantValues(productVariant, existingProductVariant);
                        }

                        // A variant that is still new can only be created from its combinations.
                        // Without them, Insert and Upsert fail here.
                        if (productVariant.Id == null && (productVariant == null || !(productVariant.VariantCombinations?.Length > 0)) && (productVariant.RecordOperationType == RecordOperationTypeEnum.Insert || productVariant.RecordOperationType == RecordOperationTypeEnum.Upsert))
                        {
                            isValid = false;
                            productVariant.Errors.Add(new Error { Message = $"You must specify at least one VariantCombination to be able to create a variant on a product" });
                        }
                    }
                }


                //If we still don't have a parent product, they might have just specified a variant, we need product details to effectively process variants so need to check
                //otherwise we can't reconstruct the product
                if (parentProductId == null)
                {
                    // With no parent found, a Name is needed to look up or create the parent.
                    // Update-only records fall through to the name search.
                    if (string.IsNullOrWhiteSpace(record.Name) && (record.RecordOperationType == RecordOperationTypeEnum.Insert || record.RecordOperationType == RecordOperationTypeEnum.Upsert))
                    {
                        record.Errors.Add(new Error { Message = $"The product was identified as a product variant but no Id could be found for the parent product based on the specified product codes and no Name was provided. Name is required if creating a new product with variants." });
                        isValid = false;
                    }
                    else
                    {
                        // A name search with no match leaves parentProductId null, and the product
                        // is then handled as new.
                        parentProductId = Search<Product>(GetResource(), $"name eq '{record.Name}'", out _);
                    }
                }

                //Write the parentProductId to all variants
                if (parentProductId != null)
                {
                    if (record.Id == null)
                    {
                        _log.Debug($"No Id specified on {GetFriendlyRecordIdentifier(record)} but ParentProductId was identified from some of the other provided data so Id will be set based on that");
                        record.Id = parentProductId;
                    }
                    // Variants that have no parent take the resolved one. Ones that already have a
                    // parent are compared next.
                    foreach (var productVariant in record?.Variants?.Where(pv => pv.ParentProductId == null))
                    {
                        _log.Debug($"No ParentProductId specified on {productVariant.GetFriendlyRecordIdentifier()} on {GetFriendlyRecordIdentifier(record)} but was specified on the product itself or one of the variants so ParentProductId will be set based on that");
                        productVariant.ParentProductId = parentProductId;
                    }
                }

                //Validate that the variants specify the same PARENT id as the PRODUCT as well
                if (parentProductId != null)
                {
                    // A variant tied to another parent, whether given or found on the platform, is
                    // an error rather than being moved.
                    foreach (var productVariant in record?.Variants?.Where(pv => pv.ParentProductId != null))
                    {
                        if (productVariant.ParentProductId.Value != parentProductId.Value)
                        {
                            productVariant.Errors.Add(new Error { Message = $"Either the ParentProductId specified differs from the Id of the (parent) Product or the ProductVariant already exists on EKM but against a different (parent) Product." });
                            isValid = false;
                        }
                    }
                }
            }

            //Now check to see if there is an existing product, and if the product is flagged as a variant on EKM or not.
            if (existingProduct == null)
            {
                MatchProduct(record, out existingProduct, out isVariantOnEkm, out existingProductVariant);
            }

            if (existingProduct != null)
            {
                PopulateRequiredProductValues(record, existingProduct);
                if (isVariantOnEkm)
                {
                    //Null out the code here. If the product is already flagged as having variants on EKM then we 
                    //need to null out the stock code so as not to overwrite it because of the way the hashing works on SEO.
                    //So effectively products on SEO are variants (that have a stock code with #) and then the variants that sit
                    //on EKM against these are also flagged as variants... So if you try to set the prouct stockcode the variants will change
                    //They will all take the new parent product code. Effectively if you try to update a product that has variants, you need to provide
                    //the Ids for the Parent Product record (which SEO also sees as a variant) and then write only attributes to that ProductVariant/Product you wish to update.g
                    if (existingProduct != null && HasVariantInformation(existingProduct))
                    {
                        // The code is cleared only when the stored product has variants, so that
                        // the stored codes are left as they are.
                        record.ProductCode = null;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Records with variant data return null here. Their ids were already set in
        /// PreValidateRecord.
        /// </summary>
        protected override long? MatchRecord(Product record)
        {
            if (!HasVariantInformation(record))
            {
                return MatchProduct(record, out _, out _, out _);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs after the parent product is saved. It loads the stored variants, then creates or
        /// updates each input variant against them.
        /// </summary>
        protected override void UploadRelatedData(Product inputRecord, Product successRecord)
        {
            if (inputRecord?.Variants?.Length > 0)
            {
                //This is a bit rubbish
                string variantsResource = $"{GetResource()}/{successRecord.Id}/variants";
                List<ProductVariant> existingVariants = new List<ProductVariant>();
                try
                {
                    // totalPages starts at 1 and is replaced by the first response, so at least
                    // one page of 20 is always requested.
                    int page = 1;
                    int totalPages = 1;
                    while (page <= totalPages)
                    {
                        var getProductVariantsResponse = Client.Get<ProductVariant>(variantsResource, page, 20);
                        totalPages = getProductVariantsResponse.Meta.PagesTotal; page++;

                        if (getProductVariantsResponse.Data != null && getProductVariantsResponse.Data.Count > 0)
                        {
                            existingVariants.AddRange(getProductVariantsResponse.Data);
                        }
                    }
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch { }

                foreach (var productVariant in inputRecord.Variants)
                {
                    // A combination match supplies an id for new input. A match to a different id
                    // would create a second variant with the same combinations, so that input is
                    // rejected.
                    ProductVariant matchingExistingVariant = MatchVariantOnCombinations(existingVariants, productVariant);
                    if (productVariant.Id == null && matchingExistingVariant != null)
                    {
                        _log.Debug($"Matching variant found for {GetFriendlyRecordIdentifier(productVariant)} based on provided VariantCombinations");
                        productVariant.Id = matchingExistingVariant.Id;
                    }
                    else if (productVariant.Id != null && matchingExistingVariant != null && productVariant.Id != matchingExistingVariant.Id.Value)
                    {
                        LogError(productVariant, $"The VariantCombinations specified match {GetFriendlyRecordIdentifier(matchingExistingVariant)}, this would result in a duplicate variant configuration");
                        continue;
                    }

                    if (productVariant.Id == null)
                    {
                        // Only Insert and Upsert may create. Update-only variants with no match
                        // are logged as errors.
                        if (productVariant.RecordOperationType == RecordOperationTypeEnum.Insert || productVariant.RecordOperationType == RecordOperationTypeEnum.Upsert)
                        {
                            // A new variant must name every option the product's existing variants
                            // use. For example, it cannot give only Size when Colour is also in
                            // use.
                            List<string> missingVariantCombinations = GetMissingRequiredProductCombinations(existingVariants, productVariant);
                            if (missingVariantCombinations != null && missingVariantCombinations.Count > 0)
                            {
                                LogError(productVariant, $"New product variant detected but the following VariantCombinations were not found {string.Join(", ", missingVariantCombinations)}. You must specify all VariantCombinations when creating a new variant.");
                            }
                            else
                            {
                                ProductVariant successVariant = null;
                                //This behaves strangely so wrap in a try/catch
                                try
                                {
                                    // The POST response is read as the full variant list of the
                                    // product, and the new variant is found in it by its
                                    // combinations.
                                    var updateVariant = Client.UploadWithoutConstraint<ProductVariant, List<ProductVariant>>($"{variantsResource}", productVariant, Method.Post);
                                    if (updateVariant != null)
                                    {
                                        //Find the matching variant based on the combinations
                                        successVariant = MatchVariantOnCombinations(updateVariant, productVariant);
                                        if (successVariant != null)
                                        {
                                            //restore external id sent through for the insert operation
                                            successVariant.ExternalId = productVariant.ExternalId;
                                            successRecord.Variants = successRecord.Variants.Add(new[] { successVariant });

                                            //This is a bit unintuitive, but it ensures that if we return the products as well as inputs to the consumer
                                            //all have the correct ids assigned, otherwise it can get confusing
                                            Truth.InsertRecord(successVariant, successVariant.Id.ToString(), successVariant.ExternalId, Parent.Id);
                                            // Adding the new variant lets the code-restore loop
                                            // below match it, and lets later input variants in
                                            // this record match it too.
                                            existingVariants.Add(successVariant);

                                            //EKM had a bad habit of incorrectly replicating product codes to all variants on a product, which is a pain.
                                            //so after an insert/update this code is used to fixit. it makes me a sad panda....
                                            foreach (var variant in updateVariant.Where(pv => pv.Id.Value != successVariant.Id.Value))
                                            {
                                                string productCode = string.Empty;
                                                bool update = false;
                                                var matchVariant = MatchVariantOnCombinations(existingVariants, variant);
                                                if (matchVariant != null && matchVariant.ProductCode != variant.ProductCode)
                                                {
                                                    productCode = matchVariant.ProductCode;
                                                    update = true;
                                                }
                                                else if (matchVariant == null)
                                                {
                                                    productCode = string.Empty;
                                                    update = true;
                                                }
                                                if (update)
                                                {
                                                    variant.ProductCode = productCode;
                                                    Client.Put<ProductVariant, ProductVariant>($"{variantsResource}/{variant.Id.Value}", variant);
                                                }
                                            }

                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    //silly client doesnt write the errors it returns properly
                                    LogError(productVariant, ex);
                                }
                            }
                        }
                        else
                        {
                            LogError(productVariant, $"No existing {typeof(ProductVariant).GetFriendlyName()} was found but the RecordOperationType is set to only update records.'");
                        }
                    }
                    else
                    {
                        // Variants with an id are updated through the shared upload path, which
                        // also records their errors and results on successRecord.
                        UploadRelatedRecordWithErrorHandling(successRecord, p => p.Variants, (p, v) => p.Variants = v, variantsResource, productVariant);
                    }
                }
            }
        }

    }
}
