using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.Accounting.SystemManager;



namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// This classes' purpose is to help manage some of the Sage Currency objects, caching to help avoid frivolous database calls and return objects that can be stored against various properties. 
    /// Minimal overhead in memory as each instance is held for the lifetime of the Helper/Import run, so typically it will only be a low number of calls
    /// </summary>
    public class CurrencyHelper
    {
        /// <summary>
        /// Cache keyed by the ISO code string held on the CurrencyISOCode, so each currency is
        /// fetched from the factory once per helper instance.
        /// </summary>
        private FinancialCurrencyFactory _currencyFactory;
        private Dictionary<string, FinancialCurrency> _currencyCodes;

        /// <summary>
        /// Second cache keyed by the caller's code string exactly as passed, so differently cased
        /// spellings of one code get separate entries.
        /// </summary>
        private CurrencyISOCodeFactory _isoFactory;
        private Dictionary<string, CurrencyISOCode> _isoCodes;


        public CurrencyHelper()
        {
            _currencyFactory = FinancialCurrencyFactory.Factory;
            _currencyCodes = new Dictionary<string, FinancialCurrency>();

            _isoFactory = CurrencyISOCodeFactory.Factory;
            _isoCodes = new Dictionary<string, CurrencyISOCode>();
        }


        /// <summary>
        /// Returns null when the code is null or empty, or when either lookup yields no object.
        /// </summary>
        public FinancialCurrency GetCurrencyByIsoCode(string code)
        {

            CurrencyISOCode isoCode = GetISOCode(code);

            if(isoCode != null)
            {
                FinancialCurrency currency = GetCurrency(isoCode);

                if(currency != null)
                {
                    return currency;
                }
            }
            return null;
        }

        public FinancialCurrency GetBaseCurrency()
        {
            return _currencyFactory.GetBaseCurrency();
        }



        /// <summary>
        /// A null fetch result is cached as well, so a code with no matching currency is not
        /// fetched again; later calls get the cached null.
        /// </summary>
        private FinancialCurrency GetCurrency(CurrencyISOCode isoCode)
        {
            FinancialCurrency currency = null;

            if(_currencyCodes.ContainsKey(isoCode.Code))
            {
                currency = _currencyCodes[isoCode.Code];
            }
            else
            {
                currency = _currencyFactory.FetchByISOCode(isoCode);
                
                _currencyCodes.Add(isoCode.Code, currency);
                
            }
            return currency;

        }

        /// <summary>
        /// Null or empty codes skip the cache and the factory and return null. Any other code is
        /// stored after its first fetch, whatever the result.
        /// </summary>
        private CurrencyISOCode GetISOCode(String currencyCode)
        {
            CurrencyISOCode isoCode = null;
            if(!string.IsNullOrEmpty(currencyCode))
            {

               
                if(_isoCodes.ContainsKey(currencyCode))
                {
                    isoCode = _isoCodes[currencyCode];
                }
                else
                {
                    isoCode = _isoFactory.Fetch(currencyCode);
                    _isoCodes.Add(currencyCode, isoCode);
                }
            }

            return isoCode;
        }

    }
}
