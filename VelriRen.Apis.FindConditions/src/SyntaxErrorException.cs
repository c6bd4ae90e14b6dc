using System;
using System.Runtime.Serialization;
using System.Text;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Base for parse errors; it records where parsing stopped so the message can show its line and
	/// character.
	/// </summary>
	[Serializable]
	public class SyntaxErrorException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the SyntaxErrorException class.
		/// </summary>
		public SyntaxErrorException(string inputText, string unparsedText) : this(inputText, unparsedText, null) {}

		/// <summary>
		/// Initializes a new instance of the SyntaxErrorException class with a
		/// specified error message.
		/// </summary>
		public SyntaxErrorException(string inputText, string unparsedText, string message) : this(inputText, unparsedText, message, null) {}

		/// <summary>
		/// Initializes a new instance of the SyntaxErrorException class with a
		/// specified error message and a reference to the inner exception that
		/// is the cause of this exception.
		/// </summary>
		public SyntaxErrorException(string inputText, string unparsedText, string message, Exception inner) : base(message, inner)
		{
			setStateFrom(inputText, unparsedText);
		}

		/// <summary>
		/// Initializes a new instance of the SyntaxErrorException class.
		/// </summary>
		protected SyntaxErrorException(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		public override string Message
		{
			get
			{
				var message = new StringBuilder();
				message.Append("Condition Syntax Error");
				// The position is shown only when both numbers are positive; with null input text
				// they stay zero.
				if (LineNumber > 0 && CharacterNumber > 0)
					message.Append(" (Line {0}, Character {1})".FormatWith(LineNumber, CharacterNumber));
				message.Append(" - ");
				message.Append(base.Message);
				return message.ToString();
			}
		}

		public int LineNumber { get; set; }

		public int CharacterNumber { get; set; }

		public int IndexWhereParsingStopped { get; set; }

		public string InputText { get; set; }

		public string InputTextNotParsed { get; set; }

		protected void setStateFrom(string inputText, string unparsedText)
		{
			// Without input text no position is computed and every position property keeps its
			// default.
			if (inputText == null) return;

			InputText = inputText;
			InputTextNotParsed = unparsedText.IsNotInsignificant() ? unparsedText : string.Empty;

			// Unparsed text must be a suffix of the input, so it cannot be longer.
			if (InputTextNotParsed.Length > InputText.Length)
				throw new ArgumentException("The unparsed text cannot be longer than the input text.");
			// Example: input of length 10 with 4 characters unparsed stops at index 6.
			IndexWhereParsingStopped = InputText.Length - InputTextNotParsed.Length;
			// When nothing is left unparsed the index would equal the length, so it is clamped to
			// the last character.
			if (IndexWhereParsingStopped >= InputText.Length)
				IndexWhereParsingStopped = InputText.Length - 1;

			var parsingStoppedAt = InputText.GetLineNumberAndCharacterNumberFromIndex(IndexWhereParsingStopped);
			LineNumber = parsingStoppedAt[0];
			CharacterNumber = parsingStoppedAt[1];
		}
	}
}
