/*
 * Per-record result of an upload, with a generic data-and-trigger list type alongside it. ToString
 * turns a result into one line for error logs, adding field and limit details when they are
 * present.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public class UploadResult
	{
		public string message { get; set; }
		public UploadResultDetails details { get; set; }
		public string status { get; set; }
		public string duplicate_field { get; set; }
		public string action { get; set; }
		public string code { get; set; }

		/// <summary>
		/// Appends only the parts that are present. Example: message "invalid data" with api_name
		/// Last_Name and maximum_length 80 gives "invalid data, Field: Last_Name, Maximum length:
		/// 80"; a parent_api_name P makes the field read P/Last_Name.
		/// </summary>
		public override string ToString()
		{
			string str = message;
			if (details != null)
			{
				if (!string.IsNullOrEmpty(details.api_name))
				{
					if (!string.IsNullOrEmpty(details.parent_api_name))
					{
						str += ", Field: " + details.parent_api_name + "/" + details.api_name;
					}
					else
					{
						str += ", Field: " + details.api_name;
					}
				}
				if (!string.IsNullOrEmpty(details.expected_data_type))
				{
					str += ", Expected data type: " + details.expected_data_type;
				}
				if (details.maximum_length != null)
				{
					str += $", Maximum length: {details.maximum_length}";
				}
			}
			return str;
		}
	}

	public class UploadResultDetails
	{
		public UserReference created_by { get; set; }
		public long? id { get; set; }
		public UserReference modified_by { get; set; }
		public DateTime? modified_time { get; set; }
		public DateTime? created_time { get; set; }

		public string api_name { get; set; }
		public string expected_data_type { get; set; }
		public int? maximum_length { get; set; }
		public int? index { get; set; }
		public string parent_api_name { get; set; }
	}

	public class UserReference
	{
		public long? id { get; set; }
		public string name { get; set; }
	}

	public class ListUpload<T>
	{
		public List<T> data { get; set; }
		public List<string> trigger { get; set; }
	}
}
