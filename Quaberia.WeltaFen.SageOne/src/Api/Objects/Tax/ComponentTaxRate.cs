/*
 * Data object for one component of a tax rate, holding a single nullable percentage and a set of
 * dated percentages written as percentage elements.
 */
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Tax
{
    public class ComponentTaxRate : BaseSageOneFilterableObject
    {
        public string name { get; set; }
        public string agency { get; set; }
        public double? percentage { get; set; }
        [XmlArrayItem("percentage")]
        public TaxRatePercentage[] percentages { get; set; }
        public bool? is_visible { get; set; }
        public bool? is_combined_rate { get; set; }
    }
}
