/*
 * Export file keyed by an optional Id or a Name; InternalId is Id as text, or null.
 */
using System.Text.Json.Serialization;

namespace Quaberia.SAAS.Yooz.Model;
public class ExportFile : BaseYoozObject
{
	public int? Id { get; set; }
	public string Name { get; set; }

	[JsonIgnore]
	public override string InternalId => Id?.ToString();

}
