/*
 * Maps one quotation line to and from JSON under "QuotationLine"-prefixed keys. Every nullable
 * member, including the overridden Id, CreatedAt and UpdatedAt, has a ShouldSerialize guard, so
 * unset numbers and dates are left out of the output. The string fields have no guards and are
 * written even when null under default settings.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.CRM.webCRM.Model
{
    [Serializable()]
    public class QuotationLine : webCRMRecord
    {
        [JsonProperty("QuotationLineComment")]
        public string Comment { get; set; }


        /// <summary>
        /// Prices, quantity, discount and VAT are nullable doubles. A value of 0 is still written;
        /// only null leaves the key out.
        /// </summary>
        [JsonProperty("QuotationLineCostPrice")]
        public double? CostPrice { get; set; }
        public bool ShouldSerializeCostPrice()
        {
            return CostPrice.HasValue;
        }


        /// <summary>
        /// Unlike the Organisation overrides, CreatedAt has a guard here, so a line with no
        /// timestamp leaves the key out.
        /// </summary>
        [JsonProperty("QuotationLineCreatedAt")]
        override public DateTime? CreatedAt { get; set; }
        public bool ShouldSerializeCreatedAt()
        {
            return CreatedAt.HasValue;
        }


        [JsonProperty("QuotationLineCreatedBy")]
        public string CreatedBy { get; set; }


        /// <summary>
        /// Data1 to Data9 are free strings with no guards. Each is sent as a JSON null under
        /// default settings when unset.
        /// </summary>
        [JsonProperty("QuotationLineData1")]
        public string Data1 { get; set; }


        [JsonProperty("QuotationLineData2")]
        public string Data2 { get; set; }


        [JsonProperty("QuotationLineData3")]
        public string Data3 { get; set; }


        [JsonProperty("QuotationLineData4")]
        public string Data4 { get; set; }


        [JsonProperty("QuotationLineData5")]
        public string Data5 { get; set; }


        [JsonProperty("QuotationLineData6")]
        public string Data6 { get; set; }


        [JsonProperty("QuotationLineData7")]
        public string Data7 { get; set; }


        [JsonProperty("QuotationLineData8")]
        public string Data8 { get; set; }


        [JsonProperty("QuotationLineData9")]
        public string Data9 { get; set; }


        [JsonProperty("QuotationLineDiscount")]
        public double? Discount { get; set; }
        public bool ShouldSerializeDiscount()
        {
            return Discount.HasValue;
        }


        /// <summary>
        /// The guard below leaves the Id out while it is null, so a line that has not yet been
        /// assigned an Id is written without one.
        /// </summary>
        [JsonProperty("QuotationLineId")]
        override public int? Id { get; set; }
        public bool ShouldSerializeId()
        {
            return Id.HasValue;
        }


        [JsonProperty("QuotationLineListPrice")]
        public double? ListPrice { get; set; }
        public bool ShouldSerializeListPrice()
        {
            return ListPrice.HasValue;
        }


        [JsonProperty("QuotationLineMemo")]
        public string Memo { get; set; }


        /// <summary>
        /// The links to an opportunity, organisation and person are each left out when null, so
        /// only the links that were set reach the output.
        /// </summary>
        [JsonProperty("QuotationLineOpportunityId")]
        public int? OpportunityId { get; set; }
        public bool ShouldSerializeOpportunityId()
        {
            return OpportunityId.HasValue;
        }


        [JsonProperty("QuotationLineOrganisationId")]
        public int? OrganisationId { get; set; }
        public bool ShouldSerializeOrganisationId()
        {
            return OrganisationId.HasValue;
        }


        [JsonProperty("QuotationLinePersonId")]
        public int? PersonId { get; set; }
        public bool ShouldSerializePersonId()
        {
            return PersonId.HasValue;
        }


        [JsonProperty("QuotationLinePrice")]
        public double? Price { get; set; }
        public bool ShouldSerializePrice()
        {
            return Price.HasValue;
        }


        [JsonProperty("QuotationLineQuantity")]
        public double? Quantity { get; set; }
        public bool ShouldSerializeQuantity()
        {
            return Quantity.HasValue;
        }


        /// <summary>
        /// A nullable int. An unset SortOrder is left out, while 0 is written as a real position.
        /// </summary>
        [JsonProperty("QuotationLineSortOrder")]
        public int? SortOrder { get; set; }
        public bool ShouldSerializeSortOrder()
        {
            return SortOrder.HasValue;
        }


        [JsonProperty("QuotationLineStockStatus")]
        public string StockStatus { get; set; }


        [JsonProperty("QuotationLineUpdatedAt")]
        override public DateTime? UpdatedAt { get; set; }
        public bool ShouldSerializeUpdatedAt()
        {
            return UpdatedAt.HasValue;
        }


        [JsonProperty("QuotationLineUpdatedBy")]
        public string UpdatedBy { get; set; }


        [JsonProperty("QuotationLineVatPercentage")]
        public double? VatPercentage { get; set; }
        public bool ShouldSerializeVatPercentage()
        {
            return VatPercentage.HasValue;
        }
    }
}
