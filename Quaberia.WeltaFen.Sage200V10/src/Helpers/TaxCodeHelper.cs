/*
 * Picks the Sage tax code for a sales or purchase order line and records its code and rate on the
 * incoming item. The main GetTaxCode first asks the VAT settings for a code based on where the
 * order is delivered and whether the trader has a VAT registration number. It then falls back to
 * the item's own tax code, and last to Sage's own calculation on the order line. The order
 * overloads only look up the trader and delivery country and supply that calculation as delegates.
 */
using Sage.Accounting.Commercials;
using Sage.Accounting.TaxModule;
using Sage.Accounting.SalesLedger;
using WeltaFen.Sage200V10.Objects;
using WeltaFen.Objects;
using Quaberia.Core.Helpers;
using System;
using Sage.Accounting.Stock;
using Sage.Accounting.TradeLedger;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.SOP;
using Sage.Accounting.POP;
using Sage.Accounting.Contacts;
using WeltaFen.Sage200V10.Extensions;
using static Quaberia.Core.RunTime;
using VatSettings = WeltaFen.Objects.VatSettings;
using Item = WeltaFen.Objects.Item;

namespace WeltaFen.Sage200V10.Helpers
{
    public static class TaxCodeHelper
    {
        /// <summary>
        /// calculateItemTaxCode must run before determineCalculatedItemTaxCode, which reads the
        /// code the calculation left on the line. A null trader counts as having no VAT
        /// registration number.
        /// </summary>
        public static TaxCode GetTaxCode(
            Sage.Accounting.Application mmsApp,
            VatSettings vatSettings,
            Trader trader,
            string country,
            ItemLineType itemLineType,
            Action calculateItemTaxCode,
            Func<TaxCode> determineCalculatedItemTaxCode,
            Item quaberiaItem)
        {
            TaxCode result = null;

            var taxCode = GetCodeFromSettings(mmsApp,
                                    vatSettings,
                                    country,
                                    trader != null ? trader.TaxRegistrationCode : null,
                                    itemLineType);

            if (!string.IsNullOrEmpty(taxCode))
            {
                result = GetTaxCode(mmsApp, taxCode);
            }

            if (result == null && quaberiaItem.TaxCode.HasValue)
            {
                result = GetTaxCode(mmsApp, quaberiaItem.TaxCode.Value);
            }

            if (result == null)
            {
                calculateItemTaxCode();
                result = determineCalculatedItemTaxCode();
            }

            // The chosen code and its rate are written back to the item, overwriting any tax code
            // the item brought in.
            quaberiaItem.TaxCode = (int)result.Code;
            quaberiaItem.TaxRate = Convert.ToDouble(result.TaxRate);

            return result;
        }

        public static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, VatSettings vatSettings, SalesOrder salesOrder, Item salesOrderItem, SOPOrderReturnLine sopOrderReturnLine, ItemLineType itemLineType)
        {
            // An account reference that does not resolve to a Customer leaves the trader null.
            var sageCustomer = CustomersFactory.Factory.CreateNew()[salesOrder.AccountReference] as Sage.Accounting.SalesLedger.Customer;

            return GetTaxCode(mmsApp, vatSettings, sageCustomer, salesOrder.SalesOrderDeliveryAddress.Country, itemLineType, () => sopOrderReturnLine.DetermineTradeLineTaxCode(), () => sopOrderReturnLine.TaxCode, salesOrderItem);
        }

        public static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, VatSettings vatSettings, PurchaseOrder purchaseOrder, Item purchaseOrderItem, POPOrderReturnLine popOrderReturnLine, ItemLineType itemLineType)
        {
            var sageSupplier = SuppliersFactory.Factory.CreateNew()[purchaseOrder.AccountReference] as Sage.Accounting.PurchaseLedger.Supplier;

            return GetTaxCode(mmsApp, vatSettings, sageSupplier, purchaseOrder.PurchaseOrderDeliveryAddress.Country, itemLineType, () => popOrderReturnLine.DetermineTradeLineTaxCode(), () => popOrderReturnLine.TaxCode, purchaseOrderItem);
        }

        /// <summary>
        /// Finds a tax code by its SYSTaxRateID key rather than by its short code.
        /// </summary>
        public static TaxCode GetTaxCodeById(long sysTaxRateId)
        {
            TaxCodes taxCodes = TaxCodesFactory.Factory.CreateNew();
            taxCodes.Query.Filters.Clear();
            taxCodes.Query.Filters.Add(new Sage.ObjectStore.Filter("SYSTaxRateID", sysTaxRateId));
            taxCodes.Query.Find();
            return taxCodes.First;
        }

        private static TaxCode GetProductTaxCode(string skuCode)
        {
            var sageProducts = new Sage.Accounting.Stock.StockItems();
            sageProducts.Query.Filters.Clear();
            sageProducts.Query.Filters.Add(new Sage.ObjectStore.Filter("Code", skuCode));

            return sageProducts.First.TaxCode;
        }

        private static TaxCode GetAdditionalChargeTaxCode(string skuCode)
        {
            var sageAdditionalCharges = new Sage.Accounting.SOP.SOPAdditionalCharges();
            sageAdditionalCharges.Query.Filters.Clear();
            sageAdditionalCharges.Query.Filters.Add(new Sage.ObjectStore.Filter("Code", skuCode));
            sageAdditionalCharges.Query.Find();

            return sageAdditionalCharges.First.TaxCode;
        }

        /// <summary>
        /// taxCode is typed as object so that both the text code from the settings and the numeric
        /// code on the item can be filtered on the Code column.
        /// </summary>
        private static TaxCode GetTaxCode(Sage.Accounting.Application mmsApp, object taxCode)
        {
            TaxCodes taxCodes = TaxCodesFactory.Factory.CreateNew();
            taxCodes.Query.Filters.Clear();
            taxCodes.Query.Filters.Add(new Sage.ObjectStore.Filter("Code", taxCode));
            taxCodes.Query.Find();
            return taxCodes.First;
        }

        /// <summary>
        /// Returns the tax code text from the applicable VAT setting group, or an empty string when
        /// that group is disabled or the country is unknown to Sage. Delivery to the company's own
        /// country uses Base; other EU countries use Eu without a VAT number and EuVatReg with one;
        /// any other country uses Row. Sales lines take the group's Sales code, and every other
        /// line type takes its Carriage code.
        /// </summary>
        private static string GetCodeFromSettings(Sage.Accounting.Application mmsApp, VatSettings vatSettings, string countryCode, string vatNumber, ItemLineType itemLineType)
        {
            var result = string.Empty;
            // The order's country name is converted to a code so it can be compared with the
            // company's country code.
            countryCode = CountryHelper.NameToCode(countryCode);
            var companyCountryCode = Sage.Accounting.SystemManager.CompanyDetailFactory.Factory.Fetch().ContactDetail.CountryCode.Code;
            // A company with no country code set is treated as GB.
            if (companyCountryCode == "")
            {
                companyCountryCode = "GB";
            }

            if (countryCode == companyCountryCode)
            {
                if (vatSettings.Base.Enabled)
                {
                    result = itemLineType == ItemLineType.Sales ? vatSettings.Base.Sales.ToString() : vatSettings.Base.Carriage.ToString();
                }
            }
            else
            {
                // A code that Sage does not recognise gives null, and then no setting applies.
                var country = Sage.Accounting.SystemManager.CountryCodeFactory.Factory.Fetch(countryCode);

                if (country != null)
                {
                    if (country.EU)
                    {
                        if (string.IsNullOrEmpty(vatNumber))
                        {
                            if (vatSettings.Eu.Enabled)
                            {
                                result = itemLineType == ItemLineType.Sales ? vatSettings.Eu.Sales.ToString() : vatSettings.Eu.Carriage.ToString();
                            }
                        }
                        else
                        {
                            if (vatSettings.EuVatReg.Enabled)
                            {
                                result = itemLineType == ItemLineType.Sales ? vatSettings.EuVatReg.Sales.ToString() : vatSettings.EuVatReg.Carriage.ToString();
                            }
                        }
                    }
                    else
                    {
                        if (vatSettings.Row.Enabled)
                        {
                            result = itemLineType == ItemLineType.Sales ? vatSettings.Row.Sales.ToString() : vatSettings.Row.Carriage.ToString();
                        }
                    }
                }
            }

            return result;
        }
    }
}
