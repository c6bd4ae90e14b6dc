/*
 * Error body read from JSON code and message fields.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.Yooz.Model;

public class ErrorResponse
{
	[JsonProperty("code")]
	public string Code { get; set; }

	[JsonProperty("message")]
	public string Message { get; set; }

	/// <summary>
	/// Gives "message (Code: code)" when both are set, otherwise the code alone, otherwise the
	/// message, which may be null.
	/// </summary>
	public override string ToString()
	{
		if (!string.IsNullOrEmpty(Code))
		{
			if (!string.IsNullOrEmpty(Message))
			{
				return $"{Message} (Code: {Code})";
			}
			else
			{
				return Code;
			}
		}
		else
		{
			return Message;
		}
	}
}
