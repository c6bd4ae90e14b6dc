/*
 * A plain data holder pairing a tax code name with an optional percentage.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable()]
    public class TaxCode
    {
        public string TaxCodeName { get; set; }
        public decimal? TaxCodePercentage { get; set; }
    }
}
