/*
 * Contact note on an order. The JSON ContactType field carries a numeric ID, and Date is written
 * only when it is set.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class OrderContactNote
	{
        [JsonProperty("ContactNoteID")]
        public int? ID { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		public DateTime? Date { get; set; }
		public bool ShouldSerializeDate() => this.Date.HasValue;

		[JsonProperty("ContactType")]
		public int? ContactTypeID { get; set; }
    }
}
