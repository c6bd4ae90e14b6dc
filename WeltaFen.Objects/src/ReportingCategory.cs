/*
 * Holds a reporting category code with an optional cost centre and department, and
 * ReportingCategoryCollection as its list.
 */
using System;

namespace WeltaFen.Objects
{
        public class ReportingCategoryCollection : BaseCollection<ReportingCategory>
    {
        public ReportingCategoryCollection() : base()
        {
        }
    }
    
    [Serializable]
    public class ReportingCategory :BaseObject
    {
        public ReportingCategory() : base()
        {
        }

        /// <summary>
        /// Convenience constructor; an omitted cost centre or department stays null, and the base
        /// constructor still runs implicitly.
        /// </summary>
        public ReportingCategory(string code, string costCentre = null, string department = null)
        {
            this.Code = code;
            this.CostCentre = costCentre;
            this.Department = department;
        }
        public string Code { get; set; }
        public string CostCentre { get; set; }
        public string Department { get; set; }
    }
}
