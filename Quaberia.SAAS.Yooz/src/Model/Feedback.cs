/*
 * Wraps a batch of documents under the JSON "documents" key so they can be posted together.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class Feedback
{
	[JsonProperty("documents")]
	public List<Document> Documents { get; set; }
}
