/*
 * Describes one document in a feedback batch: its YoozNumber key, an optional action, fields to
 * update and messages to add. InternalId returns YoozNumber, so that key identifies the record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class Document : BaseYoozObject
{
	[JsonProperty("yoozNumber")]
	public string YoozNumber { get; set; }

	[JsonProperty("action")]
	public Action Action { get; set; }

	[JsonProperty("fieldsToUpdate")]
	public List<FieldToUpdate> FieldsToUpdate { get; set; }

	[JsonProperty("messagesToAdd")]
	public List<MessageToAdd> MessagesToAdd { get; set; }

	[JsonIgnore]
	public override string InternalId => YoozNumber;
}
