/*
 * Imports product records into Cloud Commerce Pro, creating each one through the products service
 * after working out whether it already exists. IsNewProduct looks the record up by ID,
 * manufacturer SKU, external ID and barcode in that order, and copies the ID and range of the
 * first match back onto the record. For a new product with no range, and only when the task is set
 * to, CloudCommerceProImport first creates a product range through the range service. It then
 * fills in missing brand IDs and sends the record with AddProduct. The ApiFaults and ErrorMessage
 * flags on the task are set by each service call, and any fault stops the record.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Objects.Products;
using APIProduct = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProduct;
using ProductRange = Quaberia.Ecommerce.CloudCommercePro.Objects.ProductRange;
using APIProductRange = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService.APIProductRange;
using RequestObjectOfAPIProductRange = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService.RequestObjectOfAPIProductRange;
using ResponseObjectOfAPIProductRange = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService.ResponseObjectOfAPIProductRange;
using ApiFault = Quaberia.Ecommerce.CloudCommercePro.Objects.ApiFault;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Product = Quaberia.Ecommerce.CloudCommercePro.Objects.Product;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    /// <summary>
    /// Workflow task whose import key passed to the base is "products"; each record is handled by
    /// CloudCommerceProImport and identified afterwards by InternalId.
    /// </summary>
    [Serializable]
    [Task("Import Products", "Workflow")]
    [HelpLink("cloud-commerce-pro/import-products.html")]
    public class ImportProducts : CloudCommerceProBaseImport<Product, ProductList>
    {
        #region < Task Settings / Properties >

        #region Auto Create Product Ranges property

        /// <summary>
        /// Has an effect only for records that IsNewProduct reports as new and that carry no
        /// product range ID of their own.
        /// </summary>
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Auto Create Product Ranges")]
        [Description("Automatically create product ranges for new products.")]
        public bool AutoCreateProductRanges { get; set; }

        #endregion

        #region Product Range Mask property

        /// <summary>
        /// Becomes the front part of an auto-created range name; when it has no value the range is
        /// named by the manufacturer SKU alone.
        /// </summary>
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Product Range Mask")]
        [Description(
            "If you are automatically creating product ranges for new products, optionally specify a prefix.")]
        public QuaberiaObject ProductRangeMask { get; set; }

        #endregion

        #endregion

        #region < CONSTRUCTOR >

        /// <summary>
        /// Defaults leave auto-creation off, so a record is only ever sent with the range it
        /// already carries or one found on an existing product.
        /// </summary>
        public ImportProducts() : base("products")
        {
            this.AutoCreateProductRanges = false;
            // Created here so the HasValue check in CloudCommerceProImport always has an object to
            // read.
            this.ProductRangeMask = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Name = "Import Products";
        }

        #endregion

        #region < IMPORT METHODS >

        /// <summary>
        /// Returns true only when AddProduct reports success with no faults or error message. A
        /// failure at the range-creation step returns false before the product is sent.
        /// </summary>
        protected override bool CloudCommerceProImport(Product record)
        {
            // Called for every record, not only when auto-creation is on, because a match writes
            // the existing ID and range into the record that AddProduct later sends.
            if (this.IsNewProduct(record))
            {
                if (this.AutoCreateProductRanges)
                {
                    // Uses <= 0, so a negative range ID is also treated as having no range.
                    if (record.ProductRangeID <= 0)
                    {
                        // we will automatically map this product to a new product range...
                        var range = new ProductRange();
                        string productRangeName;

                        // For example, a mask that formats as "R-" and a SKU of "AB12" give a
                        // range named "R-AB12".
                        if (this.ProductRangeMask.HasValue)
                        {
                            productRangeName = string.Format("{0}{1}",
                                this.ProductRangeMask, record.ManufacturerSKU);
                        }
                        else
                        {
                            productRangeName = record.ManufacturerSKU;
                        }

                        range.Name = productRangeName;
                        range.ManufacturerSKU = record.ManufacturerSKU;

                        // A new range client is built for each record that needs a range, using
                        // the connection's environment and debug setting.
                        CloudCommerceProProductRangeClient productRangeClient =
                            new CloudCommerceProProductRangeClient(
                                "BasicHttpsBinding_CCPProductRanges",
                                this.CloudCommerceProConnection.Environment,
                                this.DebugLoggingEnabled);

                        RequestObjectOfAPIProductRange addProductRangeRequest =
                            new RequestObjectOfAPIProductRange();

                        // The connection's BrandID must have a value here, since reading Value on
                        // an empty nullable throws.
                        addProductRangeRequest.BrandID =
                            this.CloudCommerceProConnection.BrandID.Value;
                        addProductRangeRequest.Content = range;
                        addProductRangeRequest.SecurityHash =
                            this.CloudCommerceProConnection.SecurityHash;

                        ResponseObjectOfAPIProductRange addProductRangeResponse =
                            productRangeClient.addProductRange(addProductRangeRequest);

                        // These flags belong to the task, not the record, so each service call
                        // overwrites what the previous call left.
                        this.ApiFaults = ((addProductRangeResponse.Errors != null)
                                          && (addProductRangeResponse.Errors.Count() > 0));
                        this.ErrorMessage =
                            (!string.IsNullOrEmpty(addProductRangeResponse.ErrorMessage));

                        // Either flag stops the import: faults and the error message are copied to
                        // the record and logged, and no product is added without its range.
                        if (this.ApiFaults || this.ErrorMessage)
                        {
                            if (this.ApiFaults)
                            {
                                record.ApiFaults = addProductRangeResponse.Errors;

                                foreach (ApiFault fault in record.ApiFaults)
                                {
                                    Log.Error(string.Format("Api Fault (Record {0}): {1}",
                                        record.ExternalId, fault.Message));
                                }
                            }

                            if (this.ErrorMessage)
                            {
                                record.Error = new Error(addProductRangeResponse.ErrorLevel,
                                    addProductRangeResponse.ErrorMessage);
                                Log.Error(string.Format("Error (Record {0}): {1}",
                                    record.ExternalId, record.Error));
                            }

                            return false;
                        }

                        // The new range's ID is written onto the record so the product is created
                        // inside that range.
                        record.ProductRangeID = addProductRangeResponse.Content.ID;
                    }
                }
            }

            // A record with no brand of its own is given the connection's brand.
            if (record.BrandID == 0)
            {
                record.BrandID = this.CloudCommerceProConnection.BrandID.Value;
            }

            // Each selected option value is cast to the API type and given the connection's brand
            // when its own BrandID is 0; a null or empty list is skipped.
            if ((record.SelectedProductRangeOptionValues != null) &&
                (record.SelectedProductRangeOptionValues.Count() > 0))
            {
                foreach (RangeOptionValue item in record.SelectedProductRangeOptionValues)
                {
                    APIProductRangeOptionValue value =
                        (APIProductRangeOptionValue)item;

                    if (value.BrandID == 0)
                    {
                        value.BrandID = this.CloudCommerceProConnection.BrandID.Value;
                    }
                }
            }

            // AddProduct is sent whether or not a match was found; for a matched product the
            // record now carries that product's ID and range.
            CloudCommerceProProductsClient productClient =
                new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService",
                    this.CloudCommerceProConnection.Environment,
                    this.DebugLoggingEnabled);

            RequestObjectOfAPIProduct addProductRequest = new RequestObjectOfAPIProduct();

            addProductRequest.BrandID = this.CloudCommerceProConnection.BrandID.Value;
            // The record itself is the request content, so all changes made above go with it.
            addProductRequest.Content = record;
            addProductRequest.SecurityHash = this.CloudCommerceProConnection.SecurityHash;

            ResponseObjectOfInt32 addProductResponse =
                productClient.AddProduct(addProductRequest);

            // Overwrites the flags set by the range call with the result of the product call.
            this.ApiFaults = ((addProductResponse.Errors != null) &&
                              (addProductResponse.Errors.Count() > 0));
            this.ErrorMessage = (!string.IsNullOrEmpty(addProductResponse.ErrorMessage));

            if (this.ApiFaults || this.ErrorMessage)
            {
                if (this.ApiFaults)
                {
                    record.ApiFaults = addProductResponse.Errors;

                    foreach (ApiFault fault in record.ApiFaults)
                    {
                        Log.Error(string.Format("Api Fault (Record {0}): {1}", record.ExternalId,
                            fault.Message));
                    }
                }

                if (this.ErrorMessage)
                {
                    record.Error = new Error(addProductResponse.ErrorLevel,
                        addProductResponse.ErrorMessage);
                    Log.Error(string.Format("Error (Record {0}): {1}", record.ExternalId,
                        record.Error));
                }

                return false;
            }

            // The response content is the product ID, stored so InternalId reports it.
            record.ID = addProductResponse.Content;

            // With no faults and no message the result is the service's Success flag, and a false
            // here leaves no Error on the record.
            return addProductResponse.Success;
        }

        /// <summary>
        /// Reports the product ID set from the AddProduct response, or whatever ID the record holds
        /// if that step was never reached.
        /// </summary>
        protected override string InternalId(Product record)
        {
            return record.ID.ToString();
        }

        /// <summary>
        /// Returns false at the first lookup that finds a product with ID &gt; 0, and true when all
        /// lookups miss. A lookup whose key is empty is skipped, and a service error message is
        /// logged and does not stop the next lookup. On a match the record takes the found ID, and
        /// takes the found range only if its own range is 0.
        /// </summary>
        private bool IsNewProduct(Product record)
        {
            CloudCommerceProProductsClient productClient =
                new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService",
                    this.CloudCommerceProConnection.Environment,
                    this.DebugLoggingEnabled);
            
            // try the product ID...
            if (record.ID > 0)
            {
                // This lookup runs only when the record already holds a positive ID.
                var productByIDRequest =
                    new RequestObjectOfInt32();

                productByIDRequest.BrandID =
                    this.CloudCommerceProConnection.BrandID.Value;
                productByIDRequest.Content = record.ID;
                productByIDRequest.SecurityHash =
                    this.CloudCommerceProConnection.SecurityHash;

                ResponseObjectOfAPIProduct productByIDResponse =
                    productClient.getProductByID(productByIDRequest);

                // The error is only logged; the method goes on to the manufacturer SKU lookup.
                if (!string.IsNullOrEmpty(productByIDResponse.ErrorMessage))
                {
                    Log.Error(string.Format("{0} - {1}",
                                                       productByIDResponse.ErrorLevel,
                                                       productByIDResponse.ErrorMessage));
                }
                else
                {
                    if (productByIDResponse.Content != null)
                    {
                        // A match needs non-null content with a positive ID; content with ID 0
                        // counts as not found.
                        if (productByIDResponse.Content.ID > 0)
                        {
                            // A nonzero range ID already on the record is kept instead of the
                            // found product's range.
                            if (record.ProductRangeID == 0)
                            {
                                record.ProductRangeID =
                                    productByIDResponse.Content.ProductRangeID;
                            }

                            record.ID = productByIDResponse.Content.ID;

                            return false;
                        }
                    }
                }
            }

            // next try the ManufacturerSKU...
            if (!string.IsNullOrEmpty(record.ManufacturerSKU))
            {
                // Second lookup, by manufacturer SKU, with the same match and error rules as the
                // ID lookup.
                var productByMSKURequest =
                    new RequestObjectOfString();

                productByMSKURequest.BrandID =
                    this.CloudCommerceProConnection.BrandID.Value;
                productByMSKURequest.Content = record.ManufacturerSKU;
                productByMSKURequest.SecurityHash =
                    this.CloudCommerceProConnection.SecurityHash;

                ResponseObjectOfAPIProduct productByMSKUResponse =
                    productClient.getProductByManufacturerSKU(productByMSKURequest);

                if (!string.IsNullOrEmpty(productByMSKUResponse.ErrorMessage))
                {
                    Log.Error(string.Format("{0} - {1}",
                                                       productByMSKUResponse.ErrorLevel,
                                                       productByMSKUResponse.ErrorMessage));
                }
                else
                {
                    if (productByMSKUResponse.Content != null)
                    {
                        if (productByMSKUResponse.Content.ID > 0)
                        {
                            if (record.ProductRangeID == 0)
                            {
                                record.ProductRangeID =
                                    productByMSKUResponse.Content.ProductRangeID;
                            }

                            record.ID = productByMSKUResponse.Content.ID;

                            return false;
                        }
                    }
                }
            }

            // and then try external product id
            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                // Third lookup, by the record's external ID.
                var productByEPIDRequest =
                    new RequestObjectOfString();

                productByEPIDRequest.BrandID =
                    this.CloudCommerceProConnection.BrandID.Value;
                productByEPIDRequest.Content = record.ExternalId;
                productByEPIDRequest.SecurityHash =
                    this.CloudCommerceProConnection.SecurityHash;

                ResponseObjectOfAPIProduct productByEPIDResponse =
                    productClient.getProductByExternalProductId(productByEPIDRequest);

                if (!string.IsNullOrEmpty(productByEPIDResponse.ErrorMessage))
                {
                    Log.Error(string.Format("{0} - {1}",
                                                       productByEPIDResponse.ErrorLevel,
                                                       productByEPIDResponse.ErrorMessage));
                }
                else
                {
                    if (productByEPIDResponse.Content != null)
                    {
                        if (productByEPIDResponse.Content.ID > 0)
                        {
                            if (record.ProductRangeID == 0)
                            {
                                record.ProductRangeID =
                                    productByEPIDResponse.Content.ProductRangeID;
                            }

                            record.ID = productByEPIDResponse.Content.ID;

                            return false;
                        }
                    }
                }
            }

            // no luck so far, let's try the Barcode...
            if (!string.IsNullOrEmpty(record.BarCodeNumber))
            {
                // Last lookup, by barcode; a miss here makes the product new.
                var productByBarCodeRequest =
                    new RequestObjectOfString();

                productByBarCodeRequest.BrandID =
                    this.CloudCommerceProConnection.BrandID.Value;
                productByBarCodeRequest.Content = record.BarCodeNumber;
                productByBarCodeRequest.SecurityHash =
                    this.CloudCommerceProConnection.SecurityHash;

                ResponseObjectOfAPIProduct productByBarCodeResponse =
                    productClient.getProductByBarcode(productByBarCodeRequest);

                if (!string.IsNullOrEmpty(productByBarCodeResponse.ErrorMessage))
                {
                    Log.Error(string.Format("{0} - {1}",
                                                       productByBarCodeResponse.ErrorLevel,
                                                       productByBarCodeResponse.ErrorMessage));
                }
                else
                {
                    if (productByBarCodeResponse.Content != null)
                    {
                        if (productByBarCodeResponse.Content.ID > 0)
                        {
                            if (record.ProductRangeID == 0)
                            {
                                record.ProductRangeID =
                                    productByBarCodeResponse.Content.ProductRangeID;
                            }

                            record.ID = productByBarCodeResponse.Content.ID;

                            return false;
                        }
                    }
                }
            }

            // looks like this is a new product!
            return true;
        }

        #endregion
    }
}
