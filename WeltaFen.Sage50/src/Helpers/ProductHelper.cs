/*
 * Validates and commits Sage 50 stock transfers that assemble a product from its bill of
 * materials, and resolves nominal codes, tax codes, departments, item types and discount rates for
 * products and carriage. The assembly path is recursive: a top-level call collects the outgoing
 * component movements from nested calls that carry the parent code, and only then commits them one
 * by one. If one fails, it re-posts each movement that succeeded as an Assembly transaction. The
 * tax and nominal lookups each walk a fixed fallback chain: explicit value, VAT settings, account
 * default, stock record and company setup values. Every lookup works through the caller's
 * WorkSpace by creating a record object, setting its key field and calling Find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Sage50.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Sage50.Helpers
{
    public static partial class ProductHelper
    {
        /// <summary>
        /// Entry point for a top-level transfer: a null parent SKU tells the core method to commit
        /// the gathered transactions itself, rather than hand them back to a caller.
        /// </summary>
        public static StockTransferResult ValidateAndProcessStockTransfer(SageDataObject120.WorkSpace ws, int majorVersion, string productCode, string details, DateTime? date, string reference, double qty, bool useFreeStock)
        {
            return ValidateAndProcessStockTransfer(ws, majorVersion, productCode, details, date, reference, qty, useFreeStock, null);
        }

        /// <summary>
        /// Recursive core. A non-null parentSku marks a component call, which only gathers
        /// movements. The top-level call (parentSku null) gathers, commits and rolls back.
        /// </summary>
        private static StockTransferResult ValidateAndProcessStockTransfer(SageDataObject120.WorkSpace ws, int majorVersion, string productCode, string details, DateTime? date, string reference, double qty, bool useFreeStock, string parentSku)
        {
            // The product must exist in Sage. Otherwise the transfer stops with an Error result
            // and no transactions.
            var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
            stockRecord.Fields.SetField("STOCK_CODE", productCode);
            if (!stockRecord.Find(false))
                return new StockTransferResult { Result = StockTransferResultEnum.Error }.AddError($"Failed to find the stock record with product code '{productCode}'");

            // ITEM_TYPE 0 is treated as a standard stock item. Any other value is a non-stock or
            // service item.
            var standardItem = stockRecord.Fields.GetInt("ITEM_TYPE") == 0;
            // A non-standard product cannot be assembled at the top level. As a component it is
            // skipped with Success and no movements, so it consumes nothing.
            if (!standardItem && parentSku == null)
                return new StockTransferResult { Result = StockTransferResultEnum.InvalidType }.AddError($"'Non-Stock' or 'Service Item' types are not available for {productCode} and have been excluded.");
            if (!standardItem && parentSku != null)
                return new StockTransferResult { Result = StockTransferResultEnum.Success };

            var result = new StockTransferResult();

            // Determine how much 'Free Stock' we have - this is the physical stock less the allocated stock
            var freeStock = stockRecord.Fields.GetDouble("QTY_IN_STOCK") - stockRecord.Fields.GetDouble("QTY_ALLOCATED");
            // How much of the request can come from free stock. Example: qty 10, QTY_IN_STOCK 7,
            // QTY_ALLOCATED 3 gives free 4, so effective 4 and remaining 6. With useFreeStock
            // false, effective is 0 and remaining is the full 10.
            var effectiveFreeStock = !useFreeStock ? 0 : freeStock >= qty ? qty : freeStock;
            var remainingStock = !useFreeStock ? qty : qty - effectiveFreeStock;

            // Only component calls record a movement out of free stock. At the top level, free
            // stock just reduces the quantity that must be built.
            if (effectiveFreeStock > 0 && standardItem && parentSku != null)
            {
                // add free stock to transaction
                result.AddMovementOut(productCode, date, parentSku, effectiveFreeStock);
            }

            // Nothing left to build: a component whose free stock covers the need returns just its
            // movement. A top-level call returns with no transactions.
            if (remainingStock == 0 || !standardItem)
            {
                result.Result = StockTransferResultEnum.Success;
                return result;
            }

            // Becomes true as soon as any component code is found. The checks after the loop use
            // it to tell a product with a bill of materials from one without.
            var badSubAssembly = false;

            // Loop through the component codes and generate a list of stock transactions that will be required to complete this transfer
            for (var i = 1; i <= 50; i++)
            {
                var compField = $"COMPONENT_CODE_{i}";
                var compQtyField = $"COMPONENT_QTY_{i}";

                var componentSku = stockRecord.Fields.GetString(compField);

                if (string.IsNullOrEmpty(componentSku))
                    break;

                badSubAssembly = true;
                var componentQty = stockRecord.Fields.GetDouble(compQtyField);
                // Each component must supply remainingStock times its per-unit quantity, using its
                // own free stock first and recursing into its own components for any shortfall.
                // Example: remaining 6 and COMPONENT_QTY 2 requests 12 of the component.
                var subAssemblyResults = ValidateAndProcessStockTransfer(ws, majorVersion, componentSku, null, date, reference, remainingStock * componentQty, true, productCode);
                // The first failing component aborts the whole transfer with that component's
                // result type and errors. No ProcessStockTransaction call has been made at this
                // point, so nothing needs undoing.
                if (subAssemblyResults.Result != StockTransferResultEnum.Success)
                {
                    result.Result = subAssemblyResults.Result;
                    result.Errors.AddRange(subAssemblyResults.Errors);
                    return result;
                }

                // Nested movements are flattened into one list, so the top-level call commits all
                // levels in the order they were gathered.
                result.StockTransactions.AddRange(subAssemblyResults.StockTransactions);
            }

            // A top-level product with no components cannot be assembled at all.
            if (badSubAssembly == false && parentSku == null)
            {
                result.Result = StockTransferResultEnum.NoSubAssemblies;
                result.AddError($"Unable to process transfer for {productCode} due to no sub-assemblies");
                return result;
            }

            // Reached only in a component call whose free stock fell short and which has no
            // components of its own. The gathered movements are cleared so none of them reach the
            // parent.
            if (badSubAssembly == false)
            {
                result.Result = StockTransferResultEnum.InsufficientSubComponents;
                result.AddError("Insufficient sub-components to complete this transfer. Run Check Bill of Materials for a breakdown of shortages.");
                result.StockTransactions.Clear();
                return result;
            }

            // a parent Sku is sent in when assembling stock, since all sub stock transactions now need creating, we can finish here
            if (parentSku != null)
            {
                result.Result = StockTransferResultEnum.Success;
                return result;
            }

            // We have all the stock transactions that we require; we can now start committing the transactions
            double childTotalCost = 0;

            var rollbackChanges = false;

            // Commits the movements in list order and stops at the first failure. Movements after
            // a failed one keep a null Item2, so they are neither reported as failures nor rolled
            // back.
            for (var i = 0; i < result.StockTransactions.Count; i++)
            {
                var transaction = result.StockTransactions[i];
                transaction.Item2 = ProcessStockTransaction(ws, transaction.Item1, majorVersion);
                // The list holds value tuples, so the updated copy must be written back or the
                // recorded result is lost.
                result.StockTransactions[i] = transaction;
                if (transaction.Item2 == false)
                {
                    rollbackChanges = true;
                    break;
                }

                // Accumulates the component cost for the assembled item, rounding each line to 6
                // decimal places. Example: 12 at 0.5 plus 6 at 1.25 gives 13.5.
                childTotalCost += Math.Round(transaction.Item1.CostPrice.Value * transaction.Item1.Qty.Value, 6);
            }

            // Qty is never zero here because the remainingStock == 0 case returned earlier. The
            // unit cost is total component cost divided by units built: 13.5 over 6 gives 2.25.
            var parentTransaction = new StockTransaction
            {
                StockTransactionType = StockTransactionType.Assembly,
                StockCode = productCode,
                Details = details,
                StockTransactionDate = date,
                Reference = reference,
                Qty = remainingStock,
                CostPrice = Math.Round(childTotalCost / remainingStock, 6)
            };

            // The parent assembly is posted only when every component movement succeeded.
            // Otherwise its result stays null.
            bool? parentResult = null;
            if (rollbackChanges == false)
                parentResult = ProcessStockTransaction(ws, parentTransaction, majorVersion);

            // The parent is added even when it was not attempted, so callers see the full set of
            // intended transactions.
            result.StockTransactions.Add((parentTransaction, parentResult, null));

            if (rollbackChanges == false && parentResult.HasValue && parentResult.Value)
            {
                result.Result = StockTransferResultEnum.Success;
                return result;
            }

            // we have some failed transactions and need to roll back any that did succeed
            if (result.StockTransactions.Where(stockTransaction => stockTransaction.Item2 != null && stockTransaction.Item2.Value).Any())
            {
                ActiveWorkflow.Log.Error("Failed to create all the required transactions for the transfer, attempting to correct any changes already made.");

                for (var i = 0; i < result.StockTransactions.Count; i++)
                {
                    var transaction = result.StockTransactions[i];
                    if (transaction.Item2 != null && transaction.Item2.Value)
                    {
                        // Each committed transaction is cloned and re-posted as an Assembly type.
                        // The outcome of that second posting goes in Item3, and the original Item2
                        // is kept.
                        var clonedTransaction = transaction.Item1.Clone();
                        clonedTransaction.StockTransactionType = StockTransactionType.Assembly;
                        transaction.Item3 = ProcessStockTransaction(ws, clonedTransaction, majorVersion);
                        result.StockTransactions[i] = transaction;
                    }
                }
            }

            result.Result = StockTransferResultEnum.Error;
            // Collects error descriptions only from transactions whose commit returned false.
            // Unattempted ones (null) add no errors.
            result.Errors.AddRange(result.StockTransactions.Where(stockTransaction => stockTransaction.Item2 != null && !stockTransaction.Item2.Value).SelectMany(stockTransaction => stockTransaction.Item1.Errors.Select(error => error.Description)));

            return result;
        }

        /// <summary>
        /// Sales nominal code for a line, using the fallback chain with the sales-side sources.
        /// </summary>
        public static string GetSalesItemNominalCode(SageDataObject120.WorkSpace ws, string accRef, string skuCode, string nomCode)
        {
            return GetItemNominalCode(ws, accRef, skuCode, nomCode, true);
        }

        /// <summary>
        /// Purchase nominal code for a line, using the fallback chain with the purchase-side
        /// sources.
        /// </summary>
        public static string GetPurchaseItemNominalCode(SageDataObject120.WorkSpace ws, string accRef, string skuCode, string nomCode)
        {
            return GetItemNominalCode(ws, accRef, skuCode, nomCode, false);
        }

        /// <summary>
        /// Fallback order: explicit code, then the account's default, then the stock record's
        /// nominal field, then for S1/S2/S3 the setup SALES_NOMINAL, then setup STOCK_NOMINAL. Each
        /// step runs only while the code is still null or empty.
        /// </summary>
        private static string GetItemNominalCode(SageDataObject120.WorkSpace ws, string accRef, string skuCode, string nomCode, bool isSales)
        {
            // The M code returns null, so no nominal code is resolved for it.
            if (skuCode == "M")
                return null;

            var code = nomCode;
            if (string.IsNullOrEmpty(code))
            {
                if (isSales)
                    code = CustomerHelper.GetSalesDefaultNominalCode(ws, accRef);
                else
                    code = CustomerHelper.GetPurchaseDefaultNominalCode(ws, accRef);

                if (string.IsNullOrEmpty(code))
                {
                    if (isSales)
                        code = GetStockField(ws, skuCode, "NOMINAL_CODE");
                    else
                        code = GetStockField(ws, skuCode, "PURCHASE_NOMINAL_CODE");
                }

                if (string.IsNullOrEmpty(code))
                {
                    // Sales and purchase lookups both use SALES_NOMINAL for these codes. The
                    // comparison is case-sensitive.
                    if (skuCode == "S1" || skuCode == "S2" || skuCode == "S3")
                        code = GeneralHelper.GetSetupValue(ws, "SALES_NOMINAL");
                }

                if (string.IsNullOrEmpty(code))
                    code = GeneralHelper.GetSetupValue(ws, "STOCK_NOMINAL");
            }

            return code;
        }

        /// <summary>
        /// Sales tax code for a line item. The result is always a concrete code because of the
        /// final fallbacks.
        /// </summary>
        public static int GetSalesItemTaxCode(string taskName, ILog log, SageDataObject120.WorkSpace ws, VatSettings vat, string country, string accRef, string skuCode, int? taxCode)
        {
            return GetItemTaxCode(taskName, log, ws, vat, country, accRef, skuCode, taxCode, true);
        }

        /// <summary>
        /// Purchase tax code for a line item, with the same fallback chain as the sales version.
        /// </summary>
        public static int GetPurchaseItemTaxCode(string taskName, ILog log, SageDataObject120.WorkSpace ws, VatSettings vat, string country, string accRef, string skuCode, int? taxCode)
        {
            return GetItemTaxCode(taskName, log, ws, vat, country, accRef, skuCode, taxCode, false);
        }

        /// <summary>
        /// Order: VAT settings by delivery country, then the explicit taxCode, then the account
        /// default (skipped for S1/S2), then the stock default, then setup STOCK_TAXCODE, and
        /// finally 1. A code found from VAT settings wins over an explicit taxCode.
        /// </summary>
        private static int GetItemTaxCode(string taskName, ILog log, SageDataObject120.WorkSpace ws, VatSettings vatSettings, string countryCode, string accountRef, string stockCode, int? taxCode, bool isSales)
        {
            int? code = null;
            if (vatSettings != null)
            {
                // VAT settings are consulted only when at least one of the Base, Eu or Row groups
                // exists and is enabled.
                if (vatSettings.Base != null && vatSettings.Base.Enabled || vatSettings.Eu != null && vatSettings.Eu.Enabled || vatSettings.Row != null && vatSettings.Row.Enabled)
                {
                    // we have vat settings configured, determine code to use
                    // we allow 2 letter country codes as an alternative to full names, check to see if we have a 2 letter country code instead of name and convert
                    if (CustomerHelper.CountryExists(ws, countryCode))
                    {
                        code = GetCodeFromSettings(ws, vatSettings, accountRef, countryCode, false);
                    }
                    else
                    {
                        log.Warning($"The '{taskName}' task is configured to use the 'VAT Settings' to determine the correct tax code to use in Sage based on the delivery address. Because the provided country code '{countryCode}' isn't set up as a country in Sage 50, the 'VAT Settings' will not be used for this import.");
                    }
                }
            }
            // The explicit code is used only when the VAT settings produced nothing.
            if (code == null)
                code = taxCode;

            // If we now have a tax code - check it's valid 
            if (code != null && !GeneralHelper.IsValidTaxCode(code.Value))
                throw new Exception($"{code.Value} is not a valid tax code");

            // For S1 and S2 the account default is skipped, so GetStockDefaultTaxCode returns its
            // fixed code for them.
            if (code == null && stockCode.ToUpper() != "S1" && stockCode.ToUpper() != "S2")
                code = CustomerHelper.GetDefaultTaxCode(ws, accountRef, isSales);

            if (code == null)
                code = GetStockDefaultTaxCode(ws, stockCode);

            if (code == null)
            {
                var salesTaxCode = GeneralHelper.GetSetupValue(ws, "STOCK_TAXCODE");
                // A missing or non-numeric setup value makes int.Parse throw, and the code then
                // falls back to 1.
                try
                {
                    var salesTaxInt = int.Parse(salesTaxCode);
                    code = salesTaxInt;
                }
                catch
                {
                    code = 1;
                }
            }

            return code.Value;
        }

        /// <summary>
        /// Picks a VAT group by the customer's country: base country, EU or rest of world. EU
        /// customers with a VAT registration number on their sales record use EuVatReg, and others
        /// use Eu. A disabled or null group yields null, so the caller moves on to its next
        /// fallback.
        /// </summary>
        private static int? GetCodeFromSettings(SageDataObject120.WorkSpace ws, VatSettings vatSettings, string accountRef, string countryCode, bool isCarriage)
        {
            int? code = null;
            // Converts a full country name to its code before the base and EU checks.
            countryCode = CountryHelper.NameToCode(countryCode);
            if (CustomerHelper.IsBaseCountry(ws, countryCode))
            {
                // vatSettings.Base, Eu, EuVatReg or Row may be null even when another group is
                // enabled, and GetSetting treats a null group as disabled.
                code = GetSetting(vatSettings.Base, isCarriage);
            }
            else if (CustomerHelper.IsEuCountry(ws, countryCode))
            {
                var vatRegNumber = string.Empty;
                var salesRecord = (SageDataObject120.SalesRecord)ws.CreateObject("SalesRecord");
                salesRecord.Fields.SetField("ACCOUNT_REF", accountRef);
                // If no sales record is found, the registration number stays empty and the Eu
                // group is used.
                if (salesRecord.Find(false))
                    vatRegNumber = salesRecord.Fields.GetString("VAT_REG_NUMBER");
                if (string.IsNullOrEmpty(vatRegNumber))
                    code = GetSetting(vatSettings.Eu, isCarriage);
                else
                    code = GetSetting(vatSettings.EuVatReg, isCarriage);
            }
            else
            {
                code = GetSetting(vatSettings.Row, isCarriage);
            }

            return code;
        }

        /// <summary>
        /// Returns the carriage or sales code of an enabled group, or null when the group is null
        /// or disabled.
        /// </summary>
        private static int? GetSetting(Setting vatSetting, bool isCarriage)
        {
            int? result = null;
            if (vatSetting != null && vatSetting.Enabled)
            {
                if (isCarriage)
                    result = vatSetting.Carriage;
                else
                    result = vatSetting.Sales;
            }

            return result;
        }

        /// <summary>
        /// Fixed codes for the special items, compared case-insensitively: S1 and S3 give 1, S2 and
        /// M give 0. Any other code reads TAX_CODE from its stock record. A null SKU, a missing
        /// record or any exception gives null.
        /// </summary>
        public static int? GetStockDefaultTaxCode(SageDataObject120.WorkSpace ws, string skuCode)
        {
            int? taxCode = null;
            if (skuCode != null)
            {
                switch (skuCode.ToUpper())
                {
                    case "S1":
                        taxCode = 1;
                        break;
                    case "S2":
                        taxCode = 0;
                        break;
                    case "S3":
                        taxCode = 1;
                        break;
                    case "M":
                        taxCode = 0;
                        break;
                    default:
                        try
                        {
                            var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
                            stockRecord.Fields.SetField("STOCK_CODE", skuCode);
                            if (stockRecord.Find(false))
                            {
                                taxCode = stockRecord.Fields.GetInt("TAX_CODE");
                            }
                        }
                        catch
                        {

                        }
                        break;
                }
            }

            return taxCode;
        }

        /// <summary>
        /// Unlike item tax codes, an explicit carriage tax code wins outright once it passes
        /// validation. Otherwise the order is VAT settings (carriage codes), then the account's
        /// DEF_TAX_CODE, then setup SALES_TAXCODE or PURCHASE_TAXCODE, and finally 1.
        /// </summary>
        public static int GetCarriageTaxCode(string taskName, ILog log, SageDataObject120.WorkSpace ws, VatSettings vatSettings, string accountRef, string countryCode, int? taxCode, bool isSales)
        {
            if (taxCode != null)
            {
                if (!GeneralHelper.IsValidTaxCode(taxCode.Value))
                    throw new Exception($"{taxCode.Value} is not a valid tax code");

                return taxCode.Value;
            }

            int? code = null;
            if (vatSettings != null)
            {
                if (vatSettings.Base != null && vatSettings.Base.Enabled || vatSettings.Eu != null && vatSettings.Eu.Enabled || vatSettings.Row != null && vatSettings.Row.Enabled)
                {
                    // we have vat settings configured, determine code to use
                    // we allow 2 letter country codes as an alternative to full names, check to see if we have a 2 letter country code instead of name and convert
                    if (CustomerHelper.CountryExists(ws, countryCode))
                        code = GetCodeFromSettings(ws, vatSettings, accountRef, countryCode, true);
                    else
                        log.Warning($"The '{taskName}' task is configured to use the 'VAT Settings' to determine the correct tax code to use in Sage based on the delivery address. Because the provided country code '{countryCode}' isn't set up as a country in Sage 50, the 'VAT Settings' will not be used for this import.");
                }
            }

            if (code == null)
            {
                // isSales chooses between the customer (SalesRecord) and supplier (PurchaseRecord)
                // account for the default.
                if (isSales)
                {
                    var salesRecord = (SageDataObject120.SalesRecord)ws.CreateObject("SalesRecord");
                    salesRecord.Fields.SetField("ACCOUNT_REF", accountRef);
                    if (salesRecord.Find(false))
                        code = salesRecord.Fields.GetInt("DEF_TAX_CODE");
                }
                else
                {
                    var purchaseRecord = (SageDataObject120.PurchaseRecord)ws.CreateObject("PurchaseRecord");
                    purchaseRecord.Fields.SetField("ACCOUNT_REF", accountRef);
                    if (purchaseRecord.Find(false))
                        code = purchaseRecord.Fields.GetInt("DEF_TAX_CODE");
                }
            }

            if (code == null)
            {
                var salesTaxCode = GeneralHelper.GetSetupValue(ws, isSales ? "SALES_TAXCODE" : "PURCHASE_TAXCODE");
                var salesTaxInt = 0;
                // TryParse skips a non-numeric setup value instead of throwing, leaving the final
                // fallback of 1.
                if (int.TryParse(salesTaxCode, out salesTaxInt))
                    code = salesTaxInt;
            }

            return code != null ? code.Value : 1;
        }

        public static string GetSalesCarriageNominalCode(SageDataObject120.WorkSpace ws, string nomCode)
        {
            return GetCarriageNominalCode(ws, nomCode, true);
        }

        public static string GetPurchaseCarriageNominalCode(SageDataObject120.WorkSpace ws, string nomCode)
        {
            return GetCarriageNominalCode(ws, nomCode, false);
        }

        /// <summary>
        /// An empty code is filled from the setup carriage nominal for the side. A supplied code
        /// must pass GeneralHelper.IsValidNominal, or the returned message is thrown as the
        /// exception text.
        /// </summary>
        private static string GetCarriageNominalCode(SageDataObject120.WorkSpace ws, string nomCode, bool isSales)
        {
            if (string.IsNullOrEmpty(nomCode))
            {
                if (isSales)
                    nomCode = GeneralHelper.GetSetupValue(ws, "INVOICE_CARR_NOMINAL");
                else
                    nomCode = GeneralHelper.GetSetupValue(ws, "PURCHASE_CARR_NOMINAL");
            }
            else
            {
                string message;
                if(!GeneralHelper.IsValidNominal(ws, nomCode, out message, false))
                    throw new Exception(message);
            }

            return nomCode;
        }

        /// <summary>
        /// Returns the named field from the stock record, or an empty string when the record is
        /// missing or any exception occurs. This makes callers fall through to their next source.
        /// </summary>
        public static string GetStockField(SageDataObject120.WorkSpace ws, string stockCode, string field)
        {
            var description = string.Empty;
            try
            {
                var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
                stockRecord.Fields.SetField("STOCK_CODE", stockCode);
                if (stockRecord.Find(false))
                {
                    description = stockRecord.Fields.GetString(field);
                }
            }
            catch (Exception ex)
            {
            }
            return description;
        }


        /// <summary>
        /// Returns an empty string when the SKU isn't found. Exceptions from the lookup are not
        /// caught here.
        /// </summary>
        public static string GetUnitOfSale(SageDataObject120.WorkSpace ws, string sku)
        {
            string uos = "";
            SageDataObject120.StockRecord srStock = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
            srStock.Fields.SetField("STOCK_CODE", sku);
            if (srStock.Find(false))
            {
                string strField = "UNIT_OF_SALE";
                uos = srStock.Fields.GetString(strField);
            }

            return uos;
        }

        /// <summary>
        /// Checks only that a nominal account with this reference exists. Lookup exceptions count
        /// as invalid.
        /// </summary>
        public static bool IsValidNominalCode(SageDataObject120.WorkSpace ws, string nomCode)
        {
            try
            {
                var nominalRecord = (SageDataObject120.NominalRecord)ws.CreateObject("NominalRecord");
                nominalRecord.Fields.SetField("Account_ref", nomCode);
                if (nominalRecord.Find(false))
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static bool IsValidStock(SageDataObject120.WorkSpace ws, string StockCode)
        {
            try
            {
                // The reserved special codes count as valid without a lookup. The match is
                // case-sensitive, so lower-case forms go to the stock lookup.
                if(StockCode == "S1" || StockCode == "S2" || StockCode == "S3" || StockCode == "M")
																return true;
                
                var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
                stockRecord.Fields.SetField("STOCK_CODE", StockCode);
                if (stockRecord.Find(false))
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        // The following characters are out of spec https://help.sageone.com/onpremises/50us/Content/Accounts/Products/000_Fundamentals/define_codes/howdoidefine_product_stk_codes.htm
        public static bool IsValidStockCode(string sku, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (string.IsNullOrEmpty(sku))
                errorMessage = "The SKU cannot be empty";
            // the sku code is a 30 character string in Sage 50
            else if (sku.Length > 30)
                errorMessage = "The SKU code provided exceeds the Sage limit of 30 characters";
            else if (sku == "S1" || sku == "S2" || sku == "S3" || sku == "M")
                errorMessage = "The SKU codes S1, S2, S3 and M are reserved";
            else
            {
                var invalidCharacters = " £^*=+[]{}:;@~?<>,|`¬¦\\";
                foreach (var character in invalidCharacters.ToCharArray())
                {
                    if (sku.Contains(character.ToString()))
                    {
                        errorMessage = $"The SKU code provided contains the '{character}' character, which is not permitted for SKU codes in Sage";
                        break;
                    }
                }
            }

            // Valid exactly when no check set a message.
            return errorMessage == string.Empty;
        }

        /// <summary>
        /// Validates the SKU (throwing on failure), then fills a new stock record. Unit of sale
        /// falls back to setup STOCK_UNITS. The nominal codes go through the fallback chain with an
        /// empty account reference. The return value is the result of Update.
        /// </summary>
        public static bool CreateProduct(SageDataObject120.WorkSpace ws, Product product, ItemType itemType)
        {
            if (!IsValidStockCode(product.Sku, out var skuErrorMessage))
                throw new Exception($"Failed to auto create the product with SKU '{product.Sku}': {skuErrorMessage}");

            var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
            stockRecord.AddNew();
            stockRecord.Fields.SetField("STOCK_CODE", product.Sku);
            stockRecord.Fields.SetField("DESCRIPTION", product.Name);
            stockRecord.Fields.SetField("WEB_DESCRIPTION", product.Description);
            stockRecord.Fields.SetField("UNIT_OF_SALE", product.UnitOfSale ?? GeneralHelper.GetSetupValue(ws, "STOCK_UNITS"));
            stockRecord.Fields.SetField("SALES_PRICE", product.SalePrice);
            stockRecord.Fields.SetField("DEPT_NUMBER", GetStockDepartment(ws, product.Sku, product.Department));
            stockRecord.Fields.SetField("NOMINAL_CODE", GetItemNominalCode(ws, "", product.Sku, product.NominalCode, true));
            stockRecord.Fields.SetField("PURCHASE_NOMINAL_CODE", GetItemNominalCode(ws, "", product.Sku, product.PurchaseNominalCode, false));
            stockRecord.Fields.SetField("ITEM_TYPE", itemType);
            return stockRecord.Update();
        }

        //https://help.sageone.com/onpremises/50uk/Content/Developers/references/iFields.htm
        public static object GetStockType(SageDataObject120.WorkSpace ws, string StockCode)
        {
            object stockType = SageDataObject120.StockItemType.StockItem;
            var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
            stockRecord.Fields.SetField("STOCK_CODE", StockCode);
            if (stockRecord.Find(false))
            {
                object strField = "ITEM_TYPE";
                stockType = stockRecord.Fields.Item(ref strField).Value;
            }

            return stockType;
        }

        /// <summary>
        /// The special codes map directly: M is Manual, S1 and S2 are NonStock, S3 is Service.
        /// Other codes read ITEM_TYPE, and any value other than StockItem or NonStockItem becomes
        /// Service, including types this switch does not name.
        /// </summary>
        public static ItemType GetStockItemType(SageDataObject120.WorkSpace ws, string sku)
        {
            var result = (ItemType)(-1);

  
            switch (sku)
            {
                case "M":
                    result = ItemType.Manual;
                    break;
                case "S1":
                case "S2":
                    result = ItemType.NonStock;
                    break;
                case "S3":
                    result = ItemType.Service;
                    break;
                default:
                    switch ((SageDataObject120.StockItemType)Convert.ToInt32(GetStockType(ws, sku)))
                    {
                        case SageDataObject120.StockItemType.StockItem:
                            result = ItemType.Stock;
                            break;
                        case SageDataObject120.StockItemType.NonStockItem:
                            result = ItemType.NonStock;
                            break;
                        default:
                            result = ItemType.Service;
                            break;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// With no department given, the stock record's DEPT_NUMBER is used, or "0" if the record
        /// is missing. If the lookup throws, the empty input is returned. A given department is
        /// resolved through GeneralHelper.GetDepartment.
        /// </summary>
        public static string GetStockDepartment(SageDataObject120.WorkSpace ws, string stockCode, string Department)
        {
            if (string.IsNullOrEmpty(Department))
            {
                try
                {
                    var stockRecord = (SageDataObject120.StockRecord)ws.CreateObject("StockRecord");
                    stockRecord.Fields.SetField("STOCK_CODE", stockCode);
                    if (stockRecord.Find(false))
                        return stockRecord.Fields.GetString("DEPT_NUMBER");

                    return "0";
                }
                catch (Exception ex)
                {
                    // Continue
                }
            }
            else
            {
                return GeneralHelper.GetDepartment(ws, Department);
            }

            return Department;
        }

        /// <summary>
        /// A nominal code is valid when it exists and is not the contra control account. Any
        /// exception makes it invalid.
        /// </summary>
        public static bool IsValidNominal(SageDataObject120.WorkSpace ws, string nominalCode)
        {
            var isValid = true;
            try
            {
                var nominalRecord = (SageDataObject120.NominalRecord)ws.CreateObject("NominalRecord");
                nominalRecord.Fields.SetField("Account_ref", nominalCode);
                if (!nominalRecord.Find(false))
                    isValid = false;
                else
                {
                    // make sure this nominal code isn't a control account, we don't want to allow this
                    foreach (var type in new[] { SageDataObject120.ControlTypes.cttContra })
                    {
                        // When the contra control account is found and its reference equals the
                        // code being checked, the code is rejected.
                        if (nominalRecord.FindControlAccount(type))
                        {
                            if (nominalRecord.Fields.GetString("Account_ref") == nominalCode)
                                isValid = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Normalises the SKU and defaults a missing date to today, so it changes the transaction
        /// it is given. All checks run and add their errors, so one call reports every problem
        /// rather than stopping at the first.
        /// </summary>
        private static bool ValidateStockTransaction(SageDataObject120.WorkSpace workspace, StockTransaction stockTransaction, int majorVersion)
        {
            var valid = true;
            stockTransaction.StockCode = ProcessSku(stockTransaction.StockCode);
            if (!IsValidStock(workspace, stockTransaction.StockCode))
            {
                if (string.IsNullOrEmpty(stockTransaction.StockCode))
                    stockTransaction.Errors.Add(new Error("Stock Code", "Code can not be blank"));
                else
                    stockTransaction.Errors.Add(new Error("Stock Code", "Stock code not found"));

                valid = false;
            }

            // Runs even if the code failed the existence check.
            var itemType = GetStockItemType(workspace, stockTransaction.StockCode);
            if (itemType == ItemType.NonStock)
            {
                stockTransaction.Errors.Add(new Error("Validation", "Stock code is a non stock item, this item type is not available for stock adjustments"));
                valid = false;
            }
            if (itemType == ItemType.Service)
            {
                stockTransaction.Errors.Add(new Error("Validation", "Stock code is a service item, this item type is not available for stock adjustments"));
                valid = false;
            }

            if (stockTransaction.Details != null && stockTransaction.Details.Length > 60)
            {
                stockTransaction.Errors.Add(new Error("Details", "Details can be no longer than 60 characters"));
                valid = false;
            }

            if (!stockTransaction.Qty.HasValue)
            {
                stockTransaction.Errors.Add(new Error("Qty", "Qty must be provided"));
                valid = false;
            }
            else
            {
                if (stockTransaction.StockTransactionType == StockTransactionType.Despatch || stockTransaction.StockTransactionType == StockTransactionType.Disassembly || stockTransaction.StockTransactionType == StockTransactionType.Opening || stockTransaction.StockTransactionType == StockTransactionType.Write_Off)
                {
                    var setupData = (SageDataObject120.SetupData)workspace.CreateObject("SetupData");
                    var allowNegativeStock = setupData.Fields.GetField<bool>("ALLOW_NEGATIVE_STOCK");
                    // For outgoing types, free stock is checked when negative stock is not
                    // allowed. Despatches on major version 19 or later are always checked.
                    // Example: 5 in stock and 2 allocated rejects a quantity of 4.
                    if (!allowNegativeStock || (stockTransaction.StockTransactionType == StockTransactionType.Despatch && majorVersion >= 19))
                    {
                        var stockRecord = (SageDataObject120.StockRecord)workspace.CreateObject("StockRecord");
                        stockRecord.Fields.SetField("STOCK_CODE", stockTransaction.StockCode);
                        if (stockRecord.Find(false))
                        {
                            var qtyInStock = stockRecord.Fields.GetDouble("QTY_IN_STOCK");
                            var qtyAllocated = stockRecord.Fields.GetDouble("QTY_ALLOCATED");
                            var freeStock = qtyInStock - qtyAllocated;
                            if (freeStock < stockTransaction.Qty.Value && stockTransaction.Qty.HasValue)
                            {
                                stockTransaction.Errors.Add(new Error("Quantity", "The transaction can not be imported due to insufficient stock."));
                                valid = false;
                            }
                        }
                    }
                }

                // Incoming types must move a strictly positive quantity.
                if (stockTransaction.StockTransactionType == StockTransactionType.Adjustment_In || stockTransaction.StockTransactionType == StockTransactionType.FinishedGoodsIN || stockTransaction.StockTransactionType == StockTransactionType.Receipt || stockTransaction.StockTransactionType == StockTransactionType.Assembly || stockTransaction.StockTransactionType == StockTransactionType.OverrideIn)
                {
                    if (stockTransaction.Qty <= 0)
                    {
                        stockTransaction.Errors.Add(new Error("Quantity", "The quantity must be greater than 0."));
                        valid = false;
                    }
                }
            }

            if (!stockTransaction.StockTransactionDate.HasValue)
                stockTransaction.StockTransactionDate = DateTime.Now.Date;
            return valid;
        }

        /// <summary>
        /// Returns the rate of the highest quantity break at or below the quantity. Example: levels
        /// 10 at 5% and 50 at 10%, with unused levels at 0 qty and 0 rate, give 5 for a quantity of
        /// 30 and 0 for a quantity of 5. Special codes, an empty table name or a missing record
        /// give 0.
        /// </summary>
        public static double GetQuantityBreakDiscountRate(SageDataObject120.WorkSpace workspace, string stockCode, string discountTable, double quantity)
        {

            var discount = 0.00;
            if (!string.IsNullOrEmpty(discountTable))
            {
                if (stockCode != "S1" && stockCode != "S2" && stockCode != "S3" && stockCode != "M")
                {
                    var stockRecord = (SageDataObject120.StockRecord)workspace.CreateObject("StockRecord");
                    stockRecord.Fields.SetField("STOCK_CODE", stockCode);
                    if (stockRecord.Find(false))
                    {
                        var breaks = new Dictionary<double, double>(); 
                        for (var i = 1; i <= 10; ++i)
                        {
                            var breakQty = stockRecord.Fields.GetDouble($"DISC_{discountTable}_LEVEL_{i}_QTY");
                            var breakRate = stockRecord.Fields.GetDouble($"DISC_{discountTable}_LEVEL_{i}_RATE");

                            // Levels sharing a break quantity (such as unused zero levels) keep
                            // the highest rate.
                            var exists = breaks.ContainsKey(breakQty);
                            if (exists)
                            {
                                if (breakRate > breaks[breakQty])
                                    breaks[breakQty] = breakRate;
                            } 
                            else
                            {
                                breaks.Add(breakQty, breakRate);
                            }
                        }

                        // If no break applies, FirstOrDefault yields a default pair whose Value is
                        // 0.
                        return breaks.OrderByDescending(t => t.Key).FirstOrDefault(t => quantity >= t.Key).Value;
                    }
                }
            }

            return discount;
        }

        public static bool IsValidBOM(SageDataObject120.StockRecord stockRecord)
        {
            // A product counts as a bill of materials when its first component slot is filled,
            // which matches how the transfer loop stops at the first empty slot.
            return !string.IsNullOrEmpty(stockRecord.Fields.GetString("COMPONENT_CODE_1"));
        }

        public static string ProcessSku(string sku)
        {
            if(sku == null)
                return null;
            
            // SKUs are compared upper-cased with surrounding whitespace removed. Null passes
            // through unchanged.
            return sku.ToUpper().Trim();
        }
    }
}
