/*
 * Tax settings of an item: an exempt flag per tax authority, plus an import duty percentage.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class ItemTaxes
    {
        /// <summary>
        /// Entries are written as repeated &lt;Tax&gt; elements with no wrapping list element.
        /// </summary>
        [XmlElement("Tax")]
        public List<ItemTax> Taxes { get; set; }

        public decimal? ImportDutyPercentage { get; set; }
    }

    public class ItemTax
    {
        public string TaxAuthority { get; set; }

        public bool? TaxExempt { get; set; }
    }
}
