/*
 * Import models carry a list of Error entries and some bookkeeping kept out of the JSON: an
 * external identifier, an Exists flag and the errors themselves. Error's type and severity are
 * nullable and are left out of serialization while unset.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.Bluepark.API.Interfaces;
using Quaberia.Ecommerce.Bluepark.API.Model;
using Quaberia.Ecommerce.Bluepark.Enums;
using Quaberia.Ecommerce.Bluepark.Interfaces;

namespace Quaberia.Ecommerce.Bluepark.Model
{
	public class Error
	{
		public Error() { }

		public Error(string message)
		{
			Message = message;
		}

		public Error(ErrorType type, string message)
		{
			Type = type;
			Message = message;
		}

		public Error(ErrorSeverity severity, string message)
		{
			Severity = severity;
			Message = message;
		}

		public Error(ErrorType type, ErrorSeverity severity, string message)
		{
			Type = type;
			Severity = severity;
			Message = message;
		}
		
		public Nullable<ErrorType> Type { get; set; }

		/// <summary>
		/// Follows the ShouldSerialize convention that Json.NET honours: Type is written only when
		/// it has a value, and Severity below works the same way.
		/// </summary>
		public bool ShouldSerializeType()
		{
			return Type.HasValue;
		}

		public Nullable<ErrorSeverity> Severity { get; set; }

		public bool ShouldSerializeSeverity()
		{
			return Severity.HasValue;
		}

		public string Message { get; set; }
	}
	public class BaseQuaberiaBlueparkImportModel : BaseBlueparkModel, IImportable
	{
		[JsonIgnore]
		public string ExternalID { get; set; }

		public bool ShouldSerializeErrors()
		{
			return Errors != null && Errors.Count > 0;
		}

		[JsonIgnore]
		[XmlIgnore]
		public bool Exists { get; set; } = false;

		[JsonIgnore]
		public List<Error> Errors { get; set; } = new List<Error>();
	}
}
