/*
 * OrderStatus describes one status definition. OrderStatusUpdate is a status change whose JSON
 * body is only status_order_id. Its order_id, response, external_id and errors are JsonIgnore and
 * appear only in XML, with the response written only when it carries a message.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [XmlType("order_status")]
    public class OrderStatus : B2BWaveBaseObject
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool? is_temp { get; set; }
        public bool? cannot_delete { get; set; }
        public int? sort { get; set; }
        public object colors { get; set; }
        public bool? notify_customer { get; set; }

        public OrderStatus() : base() { }
    }

    [Serializable]
    [XmlType("order_status_update")]
    public class OrderStatusUpdate : IB2BWaveGenericResponseObject, IB2BWaveImportObject
    {
        public string status_order_id { get; set; }

        [JsonIgnore()]
        public string order_id { get; set; }

        [JsonIgnore()]
        public APIClient.B2BWaveGenericAPIResponse response { get; set; }
        /// <summary>
        /// The constructor always creates a response, so the Message check, not the null test,
        /// decides whether it is written.
        /// </summary>
        public bool ShouldSerializeresponse() { return response != null && !string.IsNullOrEmpty(response.Message); }
                
        [JsonIgnore()]
        public string external_id { get; set; }
        /// <summary>
        /// external_id reaches the XML only when it is non-empty.
        /// </summary>
        public bool ShouldSerializeexternal_id() { return !string.IsNullOrEmpty(external_id); }

        [JsonIgnore()]
        public string[] errors { get; set; }
        public bool ShouldSerializeerror() { return errors != null && errors.Count() > 0; }

        public OrderStatusUpdate() : base() 
        {
            response = new APIClient.B2BWaveGenericAPIResponse();
        }
    }
}
