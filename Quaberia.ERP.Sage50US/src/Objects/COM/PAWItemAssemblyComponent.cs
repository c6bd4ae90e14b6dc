/*
 * Plain holder for one assembly component; the constructor starts each nullable number at zero and
 * the component ID at an empty string, leaving only the effective date null.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects.COM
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
            RevisionNumber = 0;
            EffectiveDate = null;
            ComponentID = "";
            ComponentNumber = 0;
            QuantityNeeded = 0.00M;
        }
    }
}
