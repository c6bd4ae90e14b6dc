/*
 * Reports value text that matches no accepted value form. Besides the SyntaxErrorException
 * position data, it keeps the offending text in UnrecognizedValue, which only the first
 * constructor sets.
 */
using System;
using System.Runtime.Serialization;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	[Serializable]
	public class UnrecognizedValueException : SyntaxErrorException
	{
		/// <summary>
		/// The message has two lines: "Unrecognized value: " plus the text, then, after
		/// Environment.NewLine, a guide to the accepted forms of string, DateTime, number, boolean
		/// and null values.
		/// </summary>
		public UnrecognizedValueException(string inputText, string unparsedText, string unrecognizedValue)
			: base(
				inputText,
				unparsedText,
				string.Concat(
					"Unrecognized value: {0}".FormatWith(
						unrecognizedValue
					),
					Environment.NewLine,
					"String values should be enclosed with double or single quotes; DateTime values should be enclosed in square brackets; numbers should consist of only digits, and optionally a decimal point and a negation sign; boolean values should be indicated with the keywords true or false; null values should be indicated by the keyword null."
				)
			)
		{
			UnrecognizedValue = unrecognizedValue;
		}

		public UnrecognizedValueException(string inputText, string unparsedText)
			: base(inputText, unparsedText) {}

		public UnrecognizedValueException(string inputText, string unparsedText, string message, Exception inner)
			: base(inputText, unparsedText, message, inner) {}

		protected UnrecognizedValueException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public string UnrecognizedValue { get; set; }
	}
}
