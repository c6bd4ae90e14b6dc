/*
 * Data holders for the field metadata of one CRM module. ImportRecords fetches a FieldList and
 * matches each input field to a Field by api_name. It then uses json_type, data_type, length and
 * read_only to check values before upload. Nullable properties stay null when the JSON lacks their
 * key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public class FieldList
	{
		public List<Field> fields { get; set; }
	}

	public class Field
	{
		public bool? system_mandatory { get; set; }

		/// <summary>
		/// The JSON key "private" is a C# keyword, so the attribute maps it onto this property.
		/// </summary>
		[JsonProperty("private")]
		public PrivateSettings privateSettings { get; set; }

		public bool? webhook { get; set; }
		/// <summary>
		/// Chooses the validation branch in PrevalidateFieldValue and is copied onto the value's
		/// JsonDataType.
		/// </summary>
		public string json_type { get; set; }
		public Crypt crypt { get; set; }
		public ToolTip tooltip { get; set; }
		public string created_source { get; set; }
		public string display_label { get; set; }
		public string field_label { get; set; }
		public bool? field_read_only { get; set; }
		/// <summary>
		/// When true, prevalidation rejects any value given for the field, whatever its type.
		/// </summary>
		public bool? read_only { get; set; }
		public int? quick_sequence_number { get; set; }
		public int? section_id { get; set; }
		public bool? businesscard_supported { get; set; }
		public long? id { get; set; }
		public bool? custom_field { get; set; }
		public bool? visible { get; set; }
		/// <summary>
		/// Maximum string length; a longer string value is rejected before upload.
		/// </summary>
		public int? length { get; set; }
		/// <summary>
		/// Key that an input field name must match exactly, including case, to find its metadata.
		/// </summary>
		public string api_name { get; set; }
		public string data_type { get; set; }
		public Formula formula { get; set; }
		public int? decimal_place { get; set; }
		public bool? mass_update { get; set; }
		public List<PickListValue> pick_list_values { get; set; }
		public Currency currency { get; set; }
		public ViewType view_type { get; set; }
		public Subform subform { get; set; }
	}

	public class PrivateSettings
	{
		public bool? restricted { get; set; }
		public bool? export { get; set; }
		public string type { get; set; }
	}

	public class Crypt
	{
		public string mode { get; set; }
		public int? status { get; set; }
	}

	public class ToolTip
	{
		public string name { get; set; }
		public string value { get; set; }
	}

	public class Currency
	{
		public string rounding_option { get; set; }
		public int? precision { get; set; }
	}

	public class ViewType
	{
		public bool? view { get; set; }
		public bool? edit { get; set; }
		public bool? quick_create { get; set; }
		public bool? create { get; set; }
	}

	public class Subform
	{
		public string module { get; set; }
		public long? id { get; set; }
	}

	public class Formula
	{
		public string return_type { get; set; }
	}

	public class PickListValue
	{
		public string display_value { get; set; }
		public string actual_value { get; set; }
	}
}
