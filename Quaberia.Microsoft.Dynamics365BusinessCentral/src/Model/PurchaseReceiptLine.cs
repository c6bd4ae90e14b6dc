/*
 * Maps one purchase receipt line to and from JSON. The line is linked to its receipt by DocumentId
 * and numbered by Sequence. It holds unit cost, quantity, discount and tax percentages, and an
 * expected receipt date read through IsoDateConverter. Unlike the invoice and order lines, it
 * derives straight from the common object base.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseReceiptLine: BaseDynamics365Object {
        [JsonProperty(PropertyName = "documentId")]
        public Guid? DocumentId { get; set; }
        [JsonProperty(PropertyName = "sequence")]
        public int? Sequence { get; set; }
        [JsonProperty(PropertyName = "lineType")]
        public string LineType { get; set; }
        [JsonProperty(PropertyName = "lineObjectNumber")]
        public string LineObjectNumber { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        [JsonProperty(PropertyName = "unitOfMeasureCode")]
        public string UnitOfMeasureCode { get; set; }
        [JsonProperty(PropertyName = "unitCost")]
        public decimal? UnitCost { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public decimal? Quantity { get; set; }
        [JsonProperty(PropertyName = "discountPercent")]
        public decimal? DiscountPercent { get; set; }
        [JsonProperty(PropertyName = "taxPercent")]
        public decimal? TaxPercent { get; set; }
        [JsonProperty(PropertyName = "expectedReceiptDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? ExpectedReceiptDate { get; set; }

        #region Objects Members

        public override string GetFriendlyIdentifier() {
            // Labels fall through Sequence, then LineObjectNumber, then Description, then the base
            // label. A Sequence of 0 still counts as set. The LineObjectNumber case inserts
            // LineType as written, so LineType "Item" with number "1000" gives for Item number
            // '1000'. A null LineType leaves an empty gap in that spot.
            if(Sequence.HasValue)
                return $"{GetType().GetFriendlyName()} with sequence number '{Sequence}'";
            else if(!string.IsNullOrEmpty(LineObjectNumber))
                return $"{GetType().GetFriendlyName()} for {LineType} number '{LineObjectNumber}'";
            else if(!string.IsNullOrEmpty(Description))
                return $"{GetType().GetFriendlyName()} with description '{Description}'";
            else
                return base.GetFriendlyIdentifier();
        }

        #endregion
    }
}
