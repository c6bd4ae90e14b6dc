/*
 * Body for changing an order's tracking number, shipping option, status and wholesaler comment.
 * order_id, response and external_id are JsonIgnore and appear only in XML. errors has no
 * JsonIgnore, so it is included in JSON too.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    [XmlType("order_tracking_number_update")]
    public class OrderTrackingNumberUpdate : IB2BWaveGenericResponseObject, IB2BWaveImportObject
    {

        #region Listed Properties
        public string shipping_tracking { get; set; }
        public string shipping_option_id { get; set; }
        public string status_order_id { get; set; }
        public string comments_wholesaler { get; set; }

        /// <summary>
        /// Nullable integer with no ShouldSerialize method, so an unset value reaches JSON as null
        /// unless the serializer settings skip nulls.
        /// </summary>
        public int? notify { get; set; }
        #endregion //Listed Properties

        #region Not Listed Properties        
        [JsonIgnore()]
        public string order_id { get; set; }

        [JsonIgnore()]
        public APIClient.B2BWaveGenericAPIResponse response { get; set; }
        /// <summary>
        /// Since the constructor always creates a response, only a non-empty Message puts it into
        /// the XML.
        /// </summary>
        public bool ShouldSerializeresponse() { return response != null && !string.IsNullOrEmpty(response.Message); }
                
        [JsonIgnore()]
        public string external_id { get; set; }
        public bool ShouldSerializeexternal_id() { return !string.IsNullOrEmpty(external_id); }

        public string[] errors { get; set; }
        public bool ShouldSerializeerror() { return errors != null && errors.Count() > 0; }
        #endregion //Not Listed Properties
        public OrderTrackingNumberUpdate() : base()
        {
            response = new APIClient.B2BWaveGenericAPIResponse();            
        }
    }
}
