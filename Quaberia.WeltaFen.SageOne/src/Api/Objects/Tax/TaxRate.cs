/*
 * Data object for a tax rate. It holds the name, agency, current percentage, dated percentages,
 * visibility and edit flags, and the component rates, each written as a component_tax_rate element
 * in XML.
 */
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Tax
{
    public class TaxRate : BaseSageOneFilterableObject
    {
        public string name { get; set; }
        public string agency { get; set; }
        public double? percentage { get; set; }
        [XmlArrayItem("percentage")]
        public TaxRatePercentage[] percentages { get; set; }
        public bool? is_visible { get; set; }
        public bool? is_combined_rate { get; set; }
        [XmlArrayItem("component_tax_rate")]
        public ComponentTaxRate[] component_tax_rates { get; set; }
        public bool? editable { get; set; }
        public bool? deletable { get; set; }
    }
}
