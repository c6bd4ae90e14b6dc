using System;
using Quaberia.Core;
using SageDataObject120;

namespace WeltaFen.Sage50.Helpers
{
    /// <summary>
    /// Bank lookups match on ACCOUNT_REF and swallow exceptions, falling back to a default instead
    /// of failing the sync.
    /// </summary>
    public static class BankHelper
    {
        public static int GetCurrency(WorkSpace ws, string AccountRef)
        {
            // The base currency is read before the try, so a failure reading BASE_CURRENCY is
            // thrown to the caller rather than caught here.
            int currency = CurrencyHelper.GetBaseCurrency(ws); // default to base if bank account is not found

            try
            {
                // open bank
                var bankRecord = (BankRecord)ws.CreateObject("BankRecord");

                // set search
                bankRecord.Fields.SetField("ACCOUNT_REF", AccountRef);

                // if found then get currency number else just ignore and go with base
                if (bankRecord.Find(false))
                    currency = bankRecord.Fields.GetInt("CURRENCY");

                // An account that is not found leaves the base currency number as the result.
                return currency;
            }
            catch (Exception)
            {
                return currency;
            }
        }

        /// <summary>
        /// Check if given bank code is valid with optional specific currency
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="bankCode"></param>
        /// <param name="currency"></param>
        /// <returns></returns>
        public static bool IsValidBank(WorkSpace ws, string bankCode, int currency)
        {
            // assume invalid
            bool isValid = false;
            // Any exception during the lookup leaves the result false, so errors read as an
            // invalid bank.
            try
            {
                // open bank
                var bankRecord = (BankRecord)ws.CreateObject("BankRecord");

                // set search
                bankRecord.Fields.SetField("ACCOUNT_REF", bankCode);

                // if found then check currency if given if found else just ignore currency
                if (bankRecord.Find(false))
                {
                    // -1 means no currency check; any other value must equal the bank's CURRENCY
                    // field.
                    if (currency != -1)
                    {
                        if (bankRecord.Fields.GetInt("CURRENCY") == currency)
                            isValid = true;
                    }
                    else
                        isValid = true;
                }
            }
            catch { }
            return isValid;
        }

        /// <summary>
        /// Check if given bank code is valid
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="bankCode"></param>
        /// <returns></returns>
        public static bool IsValidBank(WorkSpace ws, string bankCode)
        {
            // Checks only that the bank exists, whatever its currency.
            return IsValidBank(ws, bankCode, -1);
        }
    }
}
