/*
 * Catalog item record for the procurement catalog, combining plain product fields with typed
 * references to related records and a list of custom field values. Its id comes from the inherited
 * base, which is what satisfies the repeated IHasIdentifier. ProductManager points at the same
 * catalog path with a different property set, so changes to one shape do not carry over to the
 * other.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using System.Collections.Generic;
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    [RestApiResource("procurement/catalog")]
    public class CatalogItem : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier {

        public string identifier { get; set; }
        public string description { get; set; }
        public bool? inactiveFlag { get; set; }
        /// <summary>
        /// Related records such as subcategory, type and vendor are held as reference objects
        /// rather than bare ids.
        /// </summary>
        public ProductSubCategoryReference subcategory { get; set; }
        public BaseReference type { get; set; }
        public string productClass { get; set; }
        public bool? serializedFlag { get; set; }
        public bool? serializedCostFlag { get; set; }
        public bool? phaseProductFlag { get; set; }
        public BaseReference unitOfMeasure { get; set; }
        public int? minStockLevel { get; set; }
        /// <summary>
        /// Money amounts are nullable decimals, so an unset price or cost stays null rather than 0.
        /// </summary>
        public decimal? price { get; set; }
        public decimal? cost { get; set; }
        public string priceAttribute { get; set; }
        public bool? taxableFlag { get; set; }
        public string customerDescription { get; set; }
        public BaseReference manufacturer { get; set; }
        public string manufacturerPartNumber { get; set; }
        public CompanyReference vendor { get; set; }
        public string vendorSku { get; set; }
        public string notes { get; set; }
        public string integrationXRef { get; set; }
        public SlaReference sla { get; set; }
        public EntityTypeReference entityType { get; set; }
        public bool? recurringFlag { get; set; }
        public decimal? recurringRevenue { get; set; }
        public decimal? recurringCost { get; set; }
        public bool? recurringOneTimeFlag { get; set; }
        public BillingCycleReference recurringBillCycle { get; set; }
        public string recurringCycleType { get; set; }
        /// <summary>
        /// dateEntered is kept as a raw string and is not parsed into a DateTime here.
        /// </summary>
        public string dateEntered { get; set; }
        public ProductCategoryReference category { get; set; }
        /// <summary>
        /// Names each list entry customField in XML, the same item name IHasCustomFields declares.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("customField")]
        public List<CustomFieldValue> customFields { get; set; }

    }
}
