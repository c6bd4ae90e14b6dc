/*
 * Chooses a tax code for a sales or purchase order line and records it on the item. The order
 * overloads look up the customer or supplier by account reference. They pass the delivery country
 * and callbacks on the Sage order line to a common method. That method tries a code from the VAT
 * settings, chosen by country and by whether the trader has a VAT registration, then the item's
 * own tax code, then Sage's calculation on the line. The chosen code and rate are written back to
 * the item.
 */
using System;
using Sage.Accounting.TaxModule;
using WeltaFen.Objects;
using Quaberia.Core.Helpers;
using Quaberia.Common;
using Sage.Accounting.Stock;
using Quaberia.Core.Extensions;
using Sage.ObjectStore;
using Sage.Accounting.SystemManager;
using Sage.Accounting.TradeLedger;
using Sage.Accounting.SOP;
using Sage.Accounting.POP;

namespace WeltaFen.Sage200V12.Helpers
{
    public static class TaxCodeHelper
    {
        #region Get 

        /// <summary>
        /// Precedence is settings first, then the item's stored code, then Sage's own calculation
        /// on the line.
        /// </summary>
        public static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, VatSettings vatSettings, Trader trader, string country, ItemLineType itemLineType, Action calculateItemTaxCode, Func<TaxCode> determineCalculatedItemTaxCode, Item quaberiaItem)
        {
            TaxCode taxCode = null;
            // A null trader gives no VAT number, so an EU destination is treated as unregistered.
            string code = GetCodeFromSettings(mmsApp, vatSettings, country, trader != null ? trader.TaxRegistrationCode : null, itemLineType);

            if (!string.IsNullOrEmpty(code))
            {
                taxCode = GetTaxCode(mmsApp, code);
            }

            if (taxCode == null)
            {
                // The item's code is used only when the settings gave no code or their code was
                // not found.
                if (quaberiaItem.TaxCode != null)
                {
                    taxCode = GetTaxCode(mmsApp, quaberiaItem.TaxCode.Value);
                }
            }
            
            if (taxCode == null)
            {
                // The calculate callback must run first, because the second callback reads the tax
                // code it leaves on the line.
                calculateItemTaxCode();
                taxCode = determineCalculatedItemTaxCode();
            }

            // Because the code is written back, a later call for the same item that gets nothing
            // from the settings reuses this code instead of recalculating.
            quaberiaItem.TaxCode = (int)taxCode.Code;
            quaberiaItem.TaxRate = Convert.ToDouble(taxCode.TaxRate);
            return taxCode;
        }

        /// <summary>
        /// Gets the TaxCode of a sales order item.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="vatSettings"></param>
        /// <param name="salesOrder"></param>
        /// <param name="salesOrderItem"></param>
        /// <param name="sopOrderReturnLine"></param>
        /// <param name="itemLineType"></param>
        /// <returns></returns>
        public static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, VatSettings vatSettings, SalesOrder salesOrder, Item salesOrderItem, SOPOrderReturnLine sopOrderReturnLine, ItemLineType itemLineType)
        {
            // The customer is looked up by the order's account reference; a missing account passes
            // null as the trader.
            var customer = Sage.Accounting.SalesLedger.CustomersFactory.Factory.CreateNew()[salesOrder.AccountReference] as Sage.Accounting.SalesLedger.Customer;
            // Uses the delivery address country, and the SOP line's own tax-code determination as
            // the last fallback.
            return GetTaxCode(mmsApp, vatSettings, customer, salesOrder.SalesOrderDeliveryAddress.Country, itemLineType,
                new Action(() => sopOrderReturnLine.DetermineTradeLineTaxCode()),
                new Func<TaxCode>(() => { return sopOrderReturnLine.TaxCode; }),
                salesOrderItem
                );
        }

        /// <summary>
        /// Gets the TaxCode of a purchase order item.
        /// </summary>
        /// <param name="purchaseOrder"></param>
        /// <param name="purchaseOrderItem"></param>
        /// <param name="popOrderReturnLine"></param>
        /// <param name="itemLineType"></param>
        /// <returns></returns>
        public static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, VatSettings vatSettings, PurchaseOrder purchaseOrder, Item purchaseOrderItem, POPOrderReturnLine popOrderReturnLine, ItemLineType itemLineType)
        {
            // The supplier is found by the order's account reference; the as cast gives null when
            // no supplier is returned, and that null counts as unregistered.
            var supplier = Sage.Accounting.PurchaseLedger.SuppliersFactory.Factory.CreateNew()[purchaseOrder.AccountReference] as Sage.Accounting.PurchaseLedger.Supplier;
            return GetTaxCode(mmsApp, vatSettings, supplier, purchaseOrder.PurchaseOrderDeliveryAddress.Country, itemLineType,
                new Action(() => popOrderReturnLine.DetermineTradeLineTaxCode()),
                new Func<TaxCode>(() => { return popOrderReturnLine.TaxCode; }),
                                purchaseOrderItem
                );
        }

        /// <summary>
        /// Gets a TaxCode by its id
        /// </summary>
        /// <param name="sysTaxRateId"></param>
        /// <returns></returns>
        public static TaxCode GetTaxCodeById(long sysTaxRateId)
        {
            // Filters are cleared first so only the id filter applies; the first match is
            // returned.
            var taxCodes = TaxCodesFactory.Factory.CreateNew();
            taxCodes.Query.Filters.Clear();
            taxCodes.Query.Filters.Add(new Filter("SYSTaxRateID", sysTaxRateId));
            taxCodes.Query.Find();
            return taxCodes.First;
        }

        /// <summary>
        /// Gets the applicable TaxCode for a given product code
        /// </summary>
        /// <param name="skuCode"></param>
        /// <returns></returns>
        private static TaxCode GetProductTaxCode(string skuCode)
        {
            // Returns the tax code of the first stock item in a collection filtered by Code.
            var stockItems = new StockItems();
            stockItems.Query.Filters.Clear();
            stockItems.Query.Filters.Add(new Filter("Code", skuCode));
            return stockItems.First.TaxCode;
        }

        /// <summary>
        /// Gets the applicable TaxCode for a given additional charge code
        /// </summary>
        /// <param name="skuCode"></param>
        /// <returns></returns>
        private static TaxCode GetAdditionalChargeTaxCode(string skuCode)
        {
            // Same lookup against SOP additional charges, running the query before reading the
            // first entry.
            var stockItems = new SOPAdditionalCharges();
            stockItems.Query.Filters.Clear();
            stockItems.Query.Filters.Add(new Filter("Code", skuCode));
            stockItems.Query.Find();
            return stockItems.First.TaxCode;
        }

        /// <summary>
        /// Gets a TaxCode by its code
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="taxCode"></param>
        /// <returns></returns>
        private static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, object taxCode)
        {
            // The object parameter accepts both the string code from the settings and the numeric
            // code stored on the item.
            var taxCodes = TaxCodesFactory.Factory.CreateNew();
            taxCodes.Query.Filters.Clear();
            taxCodes.Query.Filters.Add(new Filter("Code", taxCode));
            taxCodes.Query.Find();
            return taxCodes.First;
        }

        /// <summary>
        /// Finds the correct TaxCode from the settings.
        /// </summary>
        /// <param name="mmsApp"></param>
        /// <param name="vatSettings"></param>
        /// <param name="countryCode"></param>
        /// <param name="vatNumber"></param>
        /// <param name="itemLineType"></param>
        /// <returns></returns>
        private static string GetCodeFromSettings(Sage.Accounting.Application mmsApp, VatSettings vatSettings, string countryCode, string vatNumber, ItemLineType itemLineType)
        {
            string taxCodeString = string.Empty;
            // The destination country name is turned into a code so it can be compared with the
            // company's own country code.
            countryCode = CountryHelper.NameToCode(countryCode);
            string defaultCountryCode = CompanyDetailFactory.Factory.Fetch().ContactDetail.CountryCode.Code;

            // An empty company country code falls back to "GB".
            if (defaultCountryCode == "")
                defaultCountryCode = "GB";

            // Home-country lines use the Base group; for example, a carriage line to the company's
            // own country with Base enabled gets Base.Carriage.
            if (countryCode == defaultCountryCode)
            {
                if (vatSettings.Base.Enabled)
                {
                    // Sales lines take the Sales code and any other line type takes the Carriage
                    // code. A disabled group leaves the result empty, so the caller moves on to
                    // the item's code.
                    taxCodeString = itemLineType == ItemLineType.Sales ? vatSettings.Base.Sales.ToString() : vatSettings.Base.Carriage.ToString();
                }
            }
            else
            {
                // A country code with no record leaves the result empty.
                var country = CountryCodeFactory.Factory.Fetch(countryCode);
                if (country != null)
                {
                    if (country.EU)
                    {
                        // An EU destination without a VAT number uses the Eu group; with one it
                        // uses EuVatReg.
                        if (string.IsNullOrEmpty(vatNumber))
                        {
                            if (vatSettings.Eu.Enabled)
                            {
                                taxCodeString = itemLineType == ItemLineType.Sales ? vatSettings.Eu.Sales.ToString() : vatSettings.Eu.Carriage.ToString();
                            }
                        }
                        else
                        {
                            if (vatSettings.EuVatReg.Enabled)
                            {
                                taxCodeString = itemLineType == ItemLineType.Sales ? vatSettings.EuVatReg.Sales.ToString() : vatSettings.EuVatReg.Carriage.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Destinations outside the EU use the Row group.
                        if (vatSettings.Row.Enabled)
                        {
                            taxCodeString = itemLineType == ItemLineType.Sales ? vatSettings.Row.Sales.ToString() : vatSettings.Row.Carriage.ToString();
                        }
                    }
                }
            }

            return taxCodeString;
        }

        #endregion
    }
}
