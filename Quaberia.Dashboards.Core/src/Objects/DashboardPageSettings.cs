/*
 * Settings of one dashboard page, serialised to XML. The constructor sets defaults: a 2 by 2
 * layout, standard style and display, a January year start and an empty element list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Serializers;
using Quaberia.Dashboards.Common.Models;

namespace Quaberia.Dashboards.Core.Objects
{
    public class DashboardPageSettings
    {
        public string Title { get; set; }
        public StyleEnum Style { get; set; }
        public LayoutEnum Layout { get; set; }
        public MonthEnum YearStartMonth { get; set; }
        public DisplayEnum Display { get; set; }

        /// <summary>
        /// Each element is written as an Element item through a GenericSerializer of the abstract
        /// base type.
        /// </summary>
        [XmlArrayItem("Element", Type = typeof(GenericSerializer<BaseDashboardElement>))]
        public List<BaseDashboardElement> Elements { get; set; }

        /// <summary>
        /// Compares the element count with the layout's rows times columns, e.g. r2c2 allows 4. A
        /// layout outside the known values gives 0, so nothing can be added.
        /// </summary>
        public bool CanAddElements => Elements.Count < Layout.GetMaxElements();

        public DashboardPageSettings()
        {
            Title = "Dashboard";
            Style = StyleEnum.Standard;
            Layout = LayoutEnum.r2c2;
            YearStartMonth = MonthEnum.January;
            Display = DisplayEnum.Standard;
            Elements = new List<BaseDashboardElement>();
        }

        public override string ToString()
        {
            return $"{Elements.Count} Elements";
        }
    }
}
