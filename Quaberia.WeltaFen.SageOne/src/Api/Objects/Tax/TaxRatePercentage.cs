/*
 * A nullable percentage paired with optional from and to dates.
 */
using System;

namespace WeltaFen.SageOne.Api.Objects.Tax
{
    public class TaxRatePercentage
    {
        public double? percentage { get; set; }
        public DateTime? from_date { get; set; }
        public DateTime? to_date { get; set; }
    }
}
