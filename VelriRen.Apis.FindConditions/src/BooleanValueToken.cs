/*
 * Parses a trimmed, case-insensitive true, false or null keyword into a nullable boolean token
 * value; any other text, including null or whitespace-only text, raises ArgumentException.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class BooleanValueToken : ValueToken
	{
		public BooleanValueToken(string text) : base(text, typeof(bool?)) {}

		/// <summary>
		/// Runs from the ValueToken constructor, before Type is set; for example " TRUE " trims and
		/// lowercases to true.
		/// </summary>
		protected override void initValue(string text)
		{
			text = text.TrimToNull();
			if (text == null) throw new ArgumentException(
				"Cannot create BooleanValueToken from an insignificant string (null, empty, or whitespace)."
			);
			text = text.ToLowerInvariant();

			switch (text)
			{
				case "null" : { value = null; } break;
				case "true" : { value = true; } break;
				case "false" : { value = false; } break;
				default : throw new ArgumentException(
					"Could not understand \"{0}\" as a boolean value.".FormatWith(
						text
					)
				);
			}
		}
	}
}
