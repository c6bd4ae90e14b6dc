/*
 * Plain data for one component of an item assembly; the constructor zeroes the numbers, sets
 * ComponentID to an empty string and leaves only EffectiveDate null.
 */
using Sage.Peachtree.API;
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public class PAWItemAssemblyComponent
    {
        public int? RevisionNumber { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public string ComponentID { get; set; }
        public int? ComponentNumber { get; set; }
        public decimal? QuantityNeeded { get; set; }

        public PAWItemAssemblyComponent()
        {
            this.RevisionNumber = 0;
            this.EffectiveDate = null;
            this.ComponentID = "";
            this.ComponentNumber = 0;
            this.QuantityNeeded = 0.00M;
        }
    }
}
