/*
 * Item record for XML exchange, keyed by Number, with nested locations, units, prices, accounts
 * and taxes.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Objects;

    public class Item : BaseObject
    {
        public string Number { get; set; }
        public string Description { get; set; }
        public string DescriptionAlt { get; set; }
        public string Category { get; set; }
        public ItemTypeEnum? Type { get; set; }
        public bool? IsActive { get; set; }

        /// <summary>
        /// Each list entry is written as a &lt;Location&gt; element inside the &lt;Locations&gt;
        /// wrapper.
        /// </summary>
        [XmlArrayItem("Location")]
        public List<ItemLocation> Locations { get; set; }

        public ItemUnits Units { get; set; }

        [XmlArrayItem("Price")]
        public List<ItemPrice> Prices { get; set; }

        public ItemAccounts Accounts { get; set; }

        public ItemTaxes Taxes { get; set; }

        /// <summary>
        /// Maps the hidden InternalId onto Number, so setting either one changes the same value.
        /// </summary>
        public override string InternalId
        {
            get
            {
                return Number;
            }
            set
            {
                Number = value;
            }
        }
    }
}
