using System;
using SageDataObject120;

namespace WeltaFen.Sage50.Helpers
{
    public static class CurrencyHelper
    {
        /// <summary>
        /// Currency numbers are zero-based and records one-based, so currency 0 reads record 1; an
        /// unreadable record gives a rate of 1.0.
        /// </summary>
        public static double GetExchangeRate(WorkSpace ws, int currency)
        {
            // get the currency data object
            var currencyData = (CurrencyData)ws.CreateObject("CurrencyData");
            double exchangeRate = 1.0; // default to base

            // if currency read ok ...
            if (currencyData.Read(currency + 1))
            {

                // set the exchange rate
                exchangeRate = currencyData.Fields.GetDouble("EXCHANGE_RATE");
            }

            // return the exchange rate
            return exchangeRate;
        }

        /// <summary>
        /// Unlike GetExchangeRate, the argument is used directly as the record number with no +1.
        /// </summary>
        public static string CurrencyNumberToIso(WorkSpace ws, int record)
        {
            // Falls back to "GBP" when the record cannot be read.
            string isoCode = "GBP";
            var currencyData = (CurrencyData)ws.CreateObject("CurrencyData");
            if (currencyData != null)
            {
                if (currencyData.Read(record))
                {
                    isoCode = currencyData.Fields.GetString("CODE");
                }
            }
            return isoCode;
        }

        /// <summary>
        /// get the currency code of the base currency
        /// </summary>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static string GetBaseCurrencyIsoCode(WorkSpace ws)
        {
            // BASE_CURRENCY is a zero-based currency number, so record number plus one is read; a non-numeric or
            // out-of-range value makes Int16.Parse throw.
            var baseNumber = GeneralHelper.GetSetupValue(ws, "BASE_CURRENCY");

            // get iso name
            return CurrencyNumberToIso(ws, Int16.Parse(baseNumber) + 1);
        }

        public static int GetBaseCurrency(WorkSpace ws)
        {
            // Throws if the setup value is not a whole number.
            return int.Parse(GeneralHelper.GetSetupValue(ws, "BASE_CURRENCY"));
        }

        /// <summary>
        /// Returns an empty collection when the SDO major version is 8 or lower.
        /// </summary>
        public static WeltaFen.Objects.CurrencyCollection GetCurrencies(WorkSpace ws, int majorVersion)
        {
            var currencies = new WeltaFen.Objects.CurrencyCollection();

            // Only available from SDO v120
            if (majorVersion > 8)
            {
                CurrencyData cData = (CurrencyData)ws.CreateObject("CurrencyData");
                int count = cData.Count();
                // Loop index i is the zero-based currency number; record i + 1 is read, matching
                // GetExchangeRate.
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // The result of Read is not checked, so a failed read leaves Fields from
                        // the previous record or throws into the catch.
                        cData.Read(i + 1);

                        Fields f = cData.Fields;

                        string name = f.GetString("NAME");
                        // Records with an empty name are treated as unused slots and skipped, so
                        // Number can have gaps.
                        if (name.Length > 0)
                        {
                            WeltaFen.Objects.Currency currency = new WeltaFen.Objects.Currency();
                            currency.Name = name;
                            currency.Number = i + 1;
                            currency.Code = f.GetString("CODE");
                            currency.EmuMember = f.GetBool("EMU_MEMBER");
                            currency.ExchangeRate = f.GetDouble("EXCHANGE_RATE");
                            currency.Locked = f.GetBool("LOCKED");
                            currency.MajorUnit = f.GetString("MAJOR_UNIT");
                            currency.MinorUnit = f.GetString("MINOR_UNIT");
                            currency.Symbol = f.GetString("SYMBOL");

                            currencies.Add(currency);
                        }
                    }
                    catch (Exception) { }// should't ever happen, but if it does, just ignore it
                }
            }
            return currencies;
        }
    }
}
