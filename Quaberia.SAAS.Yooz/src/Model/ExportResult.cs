/*
 * One exported file as listed: its generated file id, its file name, its export configuration code
 * and a nullable already-downloaded flag.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class ExportResult
{
	[JsonProperty("generatedFileId")]
	public int? GeneratedFileId { get; set; }

	[JsonProperty("name")]
	public string Name { get; set; }

	[JsonProperty("alreadyDownloaded")]
	public bool? AlreadyDownloaded { get; set; }

	[JsonProperty("exportCode")]
	public string ExportCode { get; set; }
}
