/*
 * Holds a document's action, read and written by Newtonsoft.Json: a type string, an optional
 * waiting-for-feedback flag and payment data items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class Action
{
	[JsonProperty("type")]
	public string Type { get; set; }

	[JsonProperty("stillWaitingForFeedback")]
	public bool? StillWaitingForFeedback { get; set; }

	[JsonProperty("paymentDataItems")]
	public List<PaymentDataItem> PaymentDataItems { get; set; }
}
