/*
 * Looks up a currency in the collection by Code or by Number. Each lookup scans in enumeration
 * order and stops at the first match, so when entries are duplicated the earliest one wins.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable()]
    public class CurrencyCollection : BaseCollection<Currency>
    {
        public bool FindNumberByCode(string code, out int number)
        {
            number = 0;

            //Loop through currency types and find currency number
            foreach (Currency currency in this)
            {
                // string.Equals compares ordinally and is case-sensitive, so "gbp" does not match
                // a currency coded "GBP".
                if (string.Equals(code, currency.Code))
                {
                    number = currency.Number.Value;
                    return true;
                }
            }

            return false;
        }

        public bool FindCodeByNumber(int number, out string code)
        {
            // On a miss the method returns false but leaves code as "GBP", so a caller that
            // ignores the result still gets that code.
            code = "GBP";

            //Loop through currency types and find currency code
            foreach (Currency currency in this)
            {
                if (number == currency.Number)
                {
                    code = currency.Code;
                    return true;
                }
            }

            return false;
        }
    }
}
