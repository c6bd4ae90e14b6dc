using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Model;

/// <summary>
/// Base for records sent to Yooz, with an id used to report errors against each record.
/// </summary>
public abstract class BaseYoozObject
{
	/// <summary>
	/// Get the ID field for the internal id, used for extension feedback
	/// </summary>
	[JsonIgnore]
	public abstract string InternalId { get; }

	/// <summary>
	/// An identier provided by the source system, if this output was
	/// produced by transforming input from another source
	/// </summary>
	[JsonIgnore]
	public string ExternalId { get; set; }

	/// <summary>
	/// Serialization hooks let XML output leave out an empty ExternalId and Errors, while JSON
	/// ignores both.
	/// </summary>
	public bool ShouldSerializeExternalId()
	{
		return !string.IsNullOrEmpty(ExternalId);
	}

	/// <summary>
	/// A holder for errors that occured during serialization of the object
	/// </summary>
	[XmlArrayItem("Error")]
	[JsonIgnore]
	public List<ErrorMessage> Errors { get; set; }

	public bool ShouldSerializeErrors()
	{
		return Errors != null && Errors.Count > 0;
	}
}
