namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;
    using Quaberia.VelriRen.Objects.Rest.Interfaces;
    using Quaberia.VelriRen.Objects.Rest.References;

    /// <summary>
    /// Used to get, create and update the products of the product catalog.
    /// </summary>
    [RestApiResource("/procurement/catalog")]
    public class ProductManager : BaseVelriRenRestObject, IOrdinal {

        /// <summary>
        /// identifier
        /// </summary>
        /// <remarks>Represents the Identifier of a product.</remarks>
        public string identifier { get; set; }

        /// <summary>
        /// description
        /// </summary>
        /// <remarks>Represents the description of the product.</remarks>
        public string description { get; set; }

        /// <summary>
        /// ordinal
        /// </summary>
        /// <remarks>Minimum value is 1. It can not be edited or patched and velriren may overwrite it.</remarks>
        [Column(IsReadOnly = true)]
        public int? ordinal { get; set; }

        /// <summary>
        /// inactiveFlag
        /// </summary>
        /// <remarks>Represents the flag showing whether product is active or not.</remarks>
        public bool? inactiveFlag { get; set; }

        /// <summary>
        /// unitOfMeasure
        /// </summary>
        /// <remarks>Represents the unit of measure.</remarks>
        public BaseReference unitOfMeasure { get; set; }

        /// <summary>
        /// category
        /// </summary>
        /// <remarks>Represents the category reference of a product.</remarks>
        public ProductCategoryReference category { get; set; }

        /// <summary>
        /// subcategory
        /// </summary>
        /// <remarks>Represents the subcategory reference of a product.</remarks>
        public ProductSubCategoryReference subcategory { get; set; }

        /// <summary>
        /// type
        /// </summary>
        /// <remarks>Represents the type reference of a product.</remarks>
        public BaseReference type { get; set; }

        /// <summary>
        /// class
        /// </summary>
        /// <remarks>Represents the class of a product.</remarks>
        public string @class { get; set; }

        /// <summary>
        /// serializedFlag
        /// </summary>
        /// <remarks>Represents the serialized flag of a product.</remarks>
        public bool? serializedFlag { get; set; }

        /// <summary>
        /// serializedCostFlag
        /// </summary>
        /// <remarks>Represents the serialized flag of a product.</remarks>
        public bool? serializedCostFlag { get; set; }

        /// <summary>
        /// phaseProductFlag
        /// </summary>
        /// <remarks>Represents the phase product flag of a product.</remarks>
        public bool? phaseProductFlag { get; set; }

        /// <summary>
        /// minStockLevel
        /// </summary>
        /// <remarks>Represents the max stock of item.</remarks>
        public int? minStockLevel { get; set; }

        /// <summary>
        /// price
        /// </summary>
        /// <remarks>Represents the price of a product.</remarks>
        public decimal? price { get; set; }

        /// <summary>
        /// cost
        /// </summary>
        /// <remarks>Represents the manufacturer's cost for items sold in the retail store and the flat overhead rate for phase products.</remarks>
        public decimal? cost { get; set; }

        /// <summary>
        /// priceAttribute
        /// </summary>
        /// <remarks>Represents the price attribute of a product (FIXED or METADISCOUNT).</remarks>
        public string priceAttribute { get; set; }

        /// <summary>
        /// taxableFlag
        /// </summary>
        /// <remarks>Represents the taxable flag of a product.</remarks>
        public bool? taxableFlag { get; set; }

        /// <summary>
        /// customerDescription
        /// </summary>
        /// <remarks>Represents the customer description of a product.</remarks>
        public string customerDescription { get; set; }

        /// <summary>
        /// manufacturer
        /// </summary>
        /// <remarks>Represents the manufacturer id of a product.</remarks>
        public BaseReference manufacturer { get; set; }

        /// <summary>
        /// manufacturerPartNumber
        /// </summary>
        /// <remarks>Represents the manufacturer part number of a product.</remarks>
        public string manufacturerPartNumber { get; set; }

        /// <summary>
        /// vendor
        /// </summary>
        /// <remarks>Represents the vendor id of a product.</remarks>
        public CompanyReference vendor { get; set; }

        /// <summary>
        /// vendorSku
        /// </summary>
        /// <remarks>Represents the vendor sku of a product.</remarks>
        public string vendorSku { get; set; }

        /// <summary>
        /// notes
        /// </summary>
        /// <remarks>Represents the notes of a product.</remarks>
        public string notes { get; set; }

        /// <summary>
        /// integrationXRef
        /// </summary>
        /// <remarks>Represents the cross reference number for the product from another system.</remarks>
        public string integrationXRef { get; set; }

        /// <summary>
        /// sla
        /// </summary>
        public SlaReference sla { get; set; }

        /// <summary>
        /// entityType
        /// </summary>
        public EntityTypeReference entityType { get; set; }

        /// <summary>
        /// recurringFlag
        /// </summary>
        /// <remarks>Represents the recurring flag of a product.</remarks>
        public bool? recurringFlag { get; set; }

        /// <summary>
        /// recurringRevenue
        /// </summary>
        /// <remarks>Represents the recurring revenue of a product.</remarks>
        public decimal? recurringRevenue { get; set; }

        /// <summary>
        /// recurringCost
        /// </summary>
        /// <remarks>Represents the recurring cost of a product.</remarks>
        public decimal? recurringCost { get; set; }

        /// <summary>
        /// recurringOneTimeFlag
        /// </summary>
        /// <remarks>Represents the recurring one time flag of a product.</remarks>
        public bool? recurringOneTimeFlag { get; set; }

        /// <summary>
        /// recurringBillCycle
        /// </summary>
        /// <remarks>Represents the recurring bill cycle id of a product.</remarks>
        public BillingCycleReference recurringBillCycle { get; set; }

        /// <summary>
        /// recurringCycleType
        /// </summary>
        /// <remarks>Represents the recurring cycle type of a product  (Recurring Bill Cycle or Calendar Month).</remarks>
        public string recurringCycleType { get; set; }

        /// <summary>
        /// dateEntered
        /// </summary>
        [ReadOnly]
        public string dateEntered { get; set; }
    }
}
