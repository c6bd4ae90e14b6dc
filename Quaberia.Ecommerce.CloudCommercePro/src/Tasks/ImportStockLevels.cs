/*
 * Sets stock levels in Cloud Commerce Pro for records that must first be matched to an existing
 * product. CloudCommerceProImport rejects a record that has none of ProductID, SKU, Barcode or
 * SupplierSKU. Otherwise it tries up to four product lookups in that order and stops at the first
 * that finds a product with a positive ID. The matched record is then sent as a one-item bulk
 * stock update. A failed lookup writes an Error or ApiFaults onto the record and hands over to the
 * next lookup, so the record keeps whatever the last failed lookup left.
 */
using System;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;

using Quaberia.Ecommerce.CloudCommercePro.Tasks;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Clients;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    /// <summary>
    /// Workflow task whose import key passed to the base is "stock_levels".
    /// </summary>
    [Task("Import Stock Levels", "Workflow")]
    public class ImportStockLevels : CloudCommerceProBaseImport<StockLevel, StockLevels>
    {
        public ImportStockLevels()
            : base("stock_levels")
        {
            this.Name = "Import Stock Levels";
        }

        /// <summary>
        /// Returns true only when a product was matched and the bulk stock update reports both
        /// Success and a true content value. Every other path returns false.
        /// </summary>
        protected override bool CloudCommerceProImport(StockLevel record)
        {
            CloudCommerceProProductsClient productClient =
                new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService",
                    this.CloudCommerceProConnection.Environment,
                    this.DebugLoggingEnabled);

            // At least one key must be present; a record with none fails here with an Error and no
            // service call.
            if (record.ProductID == null && string.IsNullOrEmpty(record.SKU) && string.IsNullOrEmpty(record.Barcode) && string.IsNullOrEmpty(record.SupplierSKU))
            {
                string message = "You must provide one of the following to match the corresponding product in Cloud Commerce Pro, ProductID, SKU, Barcode or SupplierSKU";
                record.Error = new Error() { Level = ErrorLevel.Error, Message = message };
                Log.Error(string.Format("{0} - {1}", ErrorLevel.Error, message));

                return false;
            }

            // internalProductId records which key matched and is used only in the final update's
            // fallback log message.
            bool foundProduct = false;

            string internalProductId = "";

            // A ProductID of 0 or below passes the check above but skips this lookup; with no
            // other keys the record then falls through to the final false without an Error.
            if (record.ProductID != null && record.ProductID > 0)
            {
                RequestObjectOfInt32 request = new RequestObjectOfInt32()
                {
                    BrandID = this.CloudCommerceProConnection.BrandID.Value,
                    Content = record.ProductID.Value,
                    SecurityHash = this.CloudCommerceProConnection.SecurityHash
                };

                ResponseObjectOfAPIProduct response = productClient.getProductByID(request);

                // A match needs Success, non-null content and a positive ID, stricter than the
                // product import, which ignores Success.
                if (response.Success && response.Content != null && response.Content.ID > 0)
                {
                    foundProduct = true;
                    internalProductId = record.ProductID.Value.ToString();

                }
                else
                {

                    // Failure is reported from the first that applies: the service error message,
                    // then API faults, then content with ID 0 as not found, then a general error.
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        record.Error = new Error() { Level = response.ErrorLevel, Message = response.ErrorMessage };
                        Log.Error(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                    }
                    else if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        record.ApiFaults = response.Errors;

                        foreach (var fault in record.ApiFaults)
                        {
                            Log.Error(string.Format("{0} - {1}", fault.ErrorCode, fault.Message));
                        }

                    }
                    else if (response.Success && response.Content != null && response.Content.ID == 0)
                    {
                        // not found
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "The product was not found in Cloud Commerce Pro." };
                        Log.Error(string.Format("The product (ID = {0}) was not found in Cloud Commerce Pro.", record.ProductID));

                    }
                    else
                    {
                        // Reached when Success is false or content is null and the service gave no
                        // message or faults.
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "There was an error whilst checking the product exists in Cloud Commerce Pro." };
                        Log.Error(string.Format("There was an error whilst checking the product ({0}) exists in Cloud Commerce Pro.", record.ProductID));
                    }

                }

            }

            // The SKU is matched against the manufacturer SKU; this lookup runs only when the ID
            // lookup was skipped or failed.
            if (!foundProduct && !string.IsNullOrEmpty(record.SKU))
            {

                RequestObjectOfString request = new RequestObjectOfString()
                {
                    BrandID = this.CloudCommerceProConnection.BrandID.Value,
                    Content = record.SKU,
                    SecurityHash = this.CloudCommerceProConnection.SecurityHash
                };

                ResponseObjectOfAPIProduct response = productClient.getProductByManufacturerSKU(request);

                if (response.Success && response.Content != null && response.Content.ID > 0)
                {
                    foundProduct = true;
                    internalProductId = record.SKU;
                }
                else
                {
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        record.Error = new Error() { Level = response.ErrorLevel, Message = response.ErrorMessage };
                        Log.Error(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                    }
                    else if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        record.ApiFaults = response.Errors;

                        foreach (var fault in record.ApiFaults)
                        {
                            Log.Error(string.Format("{0} - {1}", fault.ErrorCode, fault.Message));
                        }

                    }
                    else if (response.Success && response.Content != null && response.Content.ID == 0)
                    {
                        // not found
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "The product was not found in Cloud Commerce Pro." };
                        Log.Error("The product (SKU = '" + record.SKU + "') was not found in Cloud Commerce Pro.");

                    }
                    else
                    {
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "There was an error whilst checking the product exists in Cloud Commerce Pro." };
                        Log.Error("There was an error whilst checking the product (" + record.SKU + ") exists in Cloud Commerce Pro.");
                    }

                }

            }

            // Barcode is tried only when neither the ID nor the SKU matched.
            if (!foundProduct && !string.IsNullOrEmpty(record.Barcode))
            {

                RequestObjectOfString request = new RequestObjectOfString()
                {
                    BrandID = this.CloudCommerceProConnection.BrandID.Value,
                    Content = record.Barcode,
                    SecurityHash = this.CloudCommerceProConnection.SecurityHash
                };

                ResponseObjectOfAPIProduct response = productClient.getProductByBarcode(request);

                if (response.Success && response.Content != null && response.Content.ID > 0)
                {
                    foundProduct = true;
                    internalProductId = record.Barcode;
                }
                else
                {
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        record.Error = new Error() { Level = response.ErrorLevel, Message = response.ErrorMessage };
                        Log.Error(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                    }
                    else if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        record.ApiFaults = response.Errors;

                        foreach (var fault in record.ApiFaults)
                        {
                            Log.Error(string.Format("{0} - {1}", fault.ErrorCode, fault.Message));
                        }

                    }
                    else if (response.Success && response.Content != null && response.Content.ID == 0)
                    {
                        // not found
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "The product was not found in Cloud Commerce Pro." };
                        Log.Error("The product (Barcode = '" + record.Barcode + "') was not found in Cloud Commerce Pro.");

                    }
                    else
                    {
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "There was an error whilst checking the product exists in Cloud Commerce Pro." };
                        Log.Error("There was an error whilst checking the product (" + record.Barcode + ") exists in Cloud Commerce Pro.");
                    }

                }

            }


            // SupplierSKU is also sent to the manufacturer SKU lookup, as the last of the four
            // keys.
            if (!foundProduct && !string.IsNullOrEmpty(record.SupplierSKU))
            {

                RequestObjectOfString request = new RequestObjectOfString()
                {
                    BrandID = this.CloudCommerceProConnection.BrandID.Value,
                    Content = record.SupplierSKU,
                    SecurityHash = this.CloudCommerceProConnection.SecurityHash
                };

                ResponseObjectOfAPIProduct response = productClient.getProductByManufacturerSKU(request);

                if (response.Success && response.Content != null && response.Content.ID > 0)
                {
                    foundProduct = true;
                    internalProductId = record.SupplierSKU;
                }
                else
                {
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        record.Error = new Error() { Level = response.ErrorLevel, Message = response.ErrorMessage };
                        Log.Error(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                    }
                    else if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        record.ApiFaults = response.Errors;

                        foreach (var fault in record.ApiFaults)
                        {
                            Log.Error(string.Format("{0} - {1}", fault.ErrorCode, fault.Message));
                        }

                    }
                    else if (response.Success && response.Content != null && response.Content.ID == 0)
                    {
                        // not found
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "The product was not found in Cloud Commerce Pro." };
                        Log.Error("The product (SupplierSKU = '" + record.SupplierSKU + "') was not found in Cloud Commerce Pro.");

                    }
                    else {
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "There was an error whilst updating the stock level in Cloud Commerce Pro." };
                        Log.Error("There was an error whilst updating the stock level for product (" + record.SupplierSKU + ") exists in Cloud Commerce Pro.");
                    }

                }

            }

            // When no lookup matched the method skips the update and returns false, leaving the
            // last lookup's error on the record.
            if (foundProduct)
            {
                // The record itself goes into a one-element array, so each record is a separate
                // bulk request.
                APIBulkUpdateStockRequest bulkUpdate = new APIBulkUpdateStockRequest()
                {
                    StockUpdates = new APIUpdateStockRequest[] { record }
                };

                RequestObjectOfAPIBulkUpdateStockRequest request = new RequestObjectOfAPIBulkUpdateStockRequest()
                {
                    BrandID = this.CloudCommerceProConnection.BrandID.Value,
                    Content = bulkUpdate,
                    SecurityHash = this.CloudCommerceProConnection.SecurityHash
                };

                ResponseObjectOfBoolean response = productClient.BatchStockUpdates(request);

                // A successful call with a false content value still counts as a failure.
                if (response.Success && response.Content)
                {
                    return true;

                }
                else {

                    // Failures use the same order as the lookups: error message, then API faults,
                    // then a general error.
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        record.Error = new Error() { Level = response.ErrorLevel, Message = response.ErrorMessage };
                        Log.Error(string.Format("{0} - {1}", response.ErrorLevel, response.ErrorMessage));
                    }
                    else if (response.Errors != null && response.Errors.Count() > 0)
                    {
                        record.ApiFaults = response.Errors;

                        foreach (var fault in record.ApiFaults)
                        {
                            Log.Error(string.Format("{0} - {1}", fault.ErrorCode, fault.Message));
                        }

                    }
                    else
                    {
                        record.Error = new Error() { Level = ErrorLevel.Error, Message = "There was an error whilst checking the product exists in Cloud Commerce Pro." };
                        // internalProductId here holds whichever key matched: the ID as text, the
                        // SKU, the barcode or the supplier SKU.
                        Log.Error("There was an error whilst checking the product (" + internalProductId + ") exists in Cloud Commerce Pro.");
                    }


                }

            }

            // Reached only when no lookup found a product.
            return false;
        }

        /// <summary>
        /// Uses the record's ProductID, which is empty text when that nullable value is null, as
        /// for a record matched by SKU or barcode alone.
        /// </summary>
        protected override string InternalId(StockLevel record)
        {
            return record.ProductID.ToString();
        }

    }
}
