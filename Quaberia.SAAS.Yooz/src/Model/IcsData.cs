/*
 * Wraps the data blocks of an import configuration schema under "dataBlocks".
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class IcsData
{
	[JsonProperty("dataBlocks")]
	public DataBlocks DataBlocks { get; set; }
}
