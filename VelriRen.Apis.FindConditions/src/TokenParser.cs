using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	#region TokenParser

	/// <summary>
	/// Breaks down a string "program" of tokens (Symbol/Value pairs) into a List of <see cref="Token"/> objects containing <see cref="TokenCategory"/> and Content.
	/// </summary>
	public class TokenParser
	{
		/// <summary>
		/// Trailing whitespace which isn't made into part of a token takes a slight turn in a live environment.  When the input line gets scanned, you
		/// are parsing the line as the user is typing it - receiving user "keystrokes" if you will.  You are going to see the input String often EXCLUDING the 
		/// last character typed.  This is for 2 reasons - you haven't received the last character from the "OnKeyDown" event yet (tricky, but true) and splitting
		/// a token at any possible moment would inevitably lead to a "broken token".  So you "close" the token by insisting on trailing whitespace.  This helps
		/// with other issues - in a real environment you would have the exception just passed to a macro that keeps printing the error and/ the current String
		/// entered so far.  If this macro is calling parse on every Key-Press, you end up parsing the same inputText over and over (which would have no errors
		/// AND the full exceptions!) except for the last key pressed.  This is a BIG deal to support environments that parse on-keystroke and handle exceptions
		/// and report back the fully parsing part of the input with the space at the end.  The following catches that common occurence and gracefully handles it.
		/// </summary> 
		private string trailingWhitespace;
		/// <summary>
		/// Number of '(' tokens not yet matched by a ')'. Reset on every parse; a ')' seen at zero
		/// is rejected by ParseTokens, and a positive count left at the end raises a
		/// missing-parenthesis error.
		/// </summary>
		private int parenthesisCount;

		/// <summary>
		/// The raw text document that is being parsed.
		/// </summary>
		private string inputText;
		public string InputText
		{
			get { return inputText; }
			private set { inputText = value; }
		}

		public TokenParser()
		{
		}

		public TokenParser(IDictionary<string, Type> fieldNames)
		{
			// Copies the supplied map into one keyed case-insensitively, so "Name" and "name"
			// resolve to the same field.
			FieldTypes = new Dictionary<string, Type>(fieldNames, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Replaces FieldTypes with the public fields and properties of the type. Passing null
		/// turns off name checking and value-type enforcement entirely.
		/// </summary>
		public TokenParser InitFieldNamesFrom(Type findResultType)
		{
			if (findResultType == null)
			{
				FieldTypes = null;
				return this;
			}
			
			FieldTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
			// Dictionary.Add throws on a duplicate key, so a field and property whose names differ
			// only by case (or a name appearing twice) makes this fail.
			findResultType.GetFields().ForEach(f => FieldTypes.Add(f.Name, f.FieldType));
			findResultType.GetProperties().ForEach(p => FieldTypes.Add(p.Name, p.PropertyType));

			return this;
		}

		private IDictionary<string, Type> fieldTypes;
		public IDictionary<string, Type> FieldTypes
		{
			get { return fieldTypes; }
			set { fieldTypes = value; }
		}

		/// <summary>
		/// Stores the untrimmed text in InputText and records the stripped trailing whitespace so
		/// error reports can rebuild the exact position as typed. Returns null for empty or
		/// whitespace-only input.
		/// </summary>
		private string initGlobalState(string inputText)
		{
			InputText = inputText;

			// Only space, newline, carriage return and tab are stripped. Example: "a = 1  \t"
			// leaves trailingWhitespace as "  \t".
			inputText = inputText.TrimEnd(' ', '\n', '\r', '\t');
			// Substring at the trimmed length yields exactly the removed suffix, or an empty
			// string when nothing was trimmed.
			trailingWhitespace = InputText.Substring(inputText.Length);
			parenthesisCount = 0;

			return inputText.TrimToNull();
		}

		/// <summary>
		/// Return a <see cref="Token"/> collection after parsing the supplied string.
		/// </summary>
		/// <param name="text">A string representation of a FindConditions Query.</param>
		/// <returns>A collection of <see cref="Token"/> objects resulting from parsing teh supplied string.</returns>
		public List<Token> ParseTokens(string text)
		{
			text = initGlobalState(text);

			var tokens = new List<Token>();
			// Two-state loop: when true, the next item must be '(' or a name/operator/value
			// cluster; when false, it must be ')' or a logical operator.
			var expectTokenCluster = true;

			while (HasMoreTokens(text))
			{
				TokenAndRemaining breakOff;

				if (expectTokenCluster)
				{
					// An open parenthesis keeps the parser expecting a cluster, so "((a = 1))"
					// opens twice before any condition.
					if (IsNextTokenAnOpenParenthesis(text))
					{
						breakOff = BreakOffOpenParenthesisToken(text);
						tokens.Add(breakOff.Token);

						text = breakOff.Remaining;
					}
					else
					{
						var cluster = BreakOffConditionalTokenCluster(text);
						tokens.Add(cluster.Name);
						tokens.Add(cluster.ConditionalOperator);
						tokens.Add(cluster.Value);

						text = cluster.Remaining;
						// After a cluster only ')' or a logical operator may follow.
						expectTokenCluster = false;
					}
				}
				else
				{
					if (IsNextTokenAClosedParenthesis(text))
					{
						// Checked before breaking off the token because
						// BreakOffClosedParenthesisToken never lets the count go below zero on its
						// own.
						if (parenthesisCount == 0)
							throw new UnexpectedClosedParenthesisException(InputText, text + trailingWhitespace);

						breakOff = BreakOffClosedParenthesisToken(text);
						tokens.Add(breakOff.Token);

						text = breakOff.Remaining;
					}
					else
					{
						breakOff = BreakOffLogicalOperatorToken(text);
						tokens.Add(breakOff.Token);

						text = breakOff.Remaining;
						// A logical operator must be followed by another cluster or '('; if input
						// ends here, the check after the loop reports it.
						expectTokenCluster = true;
					}
				}
			}

			// The last conditionalCluster shouldn't have a logical operator.  Thus if we are expecting one, parse
			// an empty cluster to throw the appropriate exceptions.
			if (expectTokenCluster)
				BreakOffConditionalTokenCluster(text);

			// Any '(' left open after all input is consumed is an error; the count is passed on so
			// the message can say how many.
			if (parenthesisCount > 0)
				throw new MissingClosedParenthesisException(InputText, text + trailingWhitespace, parenthesisCount);

			return tokens;
		}

		/// <summary>
		/// Does the string contain more tokens?
		/// </summary>
		/// <param name="text">The string to inspect for tokens.</param>
		/// <returns>True when the string contains at least one token.  False when the string is empty or contains only whitespace.</returns>
		public bool HasMoreTokens(string text)
		{ 
		   // Null, empty and whitespace-only strings all count as having no tokens.
		   return !text.TrimToNull().IsNull(); 
		}

		/// <summary>
		/// Is the supplied string's next token an open parenthesis?
		/// </summary>
		/// <param name="text">The string to inspect.</param>
		/// <returns>True when the next token is '(', otherwise false.</returns>
		public bool IsNextTokenAnOpenParenthesis(string text)
		{ 
			return IsNextTokenAParticularCharacter(text, '('); 
		}

		/// <summary>
		/// Is the supplied string's next token a closed parenthesis?
		/// </summary>
		/// <param name="text">The string to inspect.</param>
		/// <returns>True when the next token is ')', otherwise false.</returns>
		public bool IsNextTokenAClosedParenthesis(string text)
		{
			return IsNextTokenAParticularCharacter(text, ')');
		}

		/// <summary>
		/// Is the supplied string's next token a particular character?
		/// </summary>
		/// <param name="text">The string to inspect.</param>
		/// <param name="character">The character to look for.</param>
		/// <returns>True when the next token is the supplied character, otherwise false.</returns>
		/// <exception cref="ArgumentException">If the following text is insignificant (null, empty, whitespace).</exception>
		public bool IsNextTokenAParticularCharacter(string text, char character)
		{
			// Leading whitespace is skipped, so "  (" still starts with '('.
			text = text.TrimToNull();

			if (text.IsNull())
				throw new ArgumentException("Cannot determine the next significant character in an insignificant string (null, empty or whitespace).");

			return text[0] == character;
		}

		/// <summary>
		/// Get the next token as a <see cref="TokenCategory.ClosedParenthesis"/> and the remainder of the provided string.
		/// </summary>
		/// <param name="text">The string to break a token off of.</param>
		/// <returns>The next token as a <see cref="TokenCategory.ClosedParenthesis"/> and the remainder of the provided string</returns>
		/// <exception cref="UnexpectedCharacterException">If the provided string does not begin with a ')'.</exception>
		public TokenAndRemaining BreakOffClosedParenthesisToken(string text)
		{
			var result = TokenFactory.ClosedParenthesisAndRemaining(
							BreakOffCharacterToken(text, ')')
			             );

			// Guarded so the count stays at zero or above when this method is called directly
			// rather than through ParseTokens.
			if(parenthesisCount > 0)
				parenthesisCount--;

			return result;
		}

		/// <summary>
		/// Get the next token as a <see cref="TokenCategory.OpenParenthesis"/> and the remainder of the provided string.
		/// </summary>
		/// <param name="text">The string to break a token off of.</param>
		/// <returns>The next token as a <see cref="TokenCategory.OpenParenthesis"/> and the remainder of the provided string</returns>
		/// <exception cref="UnexpectedCharacterException">If the provided string does not begin with a '('.</exception>
		public TokenAndRemaining BreakOffOpenParenthesisToken(string text)
		{
			var result = TokenFactory.OpenParenthesisAndRemaining(
							BreakOffCharacterToken(text, '(')
			             );

			parenthesisCount++;

			return result;
		}

		/// <summary>
		/// Break off the first character from the provided string and return a collection containing the <paramref name="character"/> character, and the remainder of the opposing string.
		/// </summary>
		/// <param name="text">The string to access.</param>
		/// <param name="character">Determines the surround character to break off.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentException">If the provided string is insignificant (null, empty, whitespace).</exception>
		/// <exception cref="UnexpectedCharacterException">If the provided string does not begin with the character.</exception>
		public string[] BreakOffCharacterToken(string text, char character)
		{
			text = text.TrimToNull();

			if (text.IsNull())
				throw new ArgumentException("Cannot parse a character token from an insignificant string (null, empty, or whitespace).");

			// Called only after the trim, so the comparison is against the first significant
			// character.
			if (!text.StartsWith(character.ToString()))
				throw new UnexpectedCharacterException(character);

			// A lone character leaves nothing, signalled by null rather than an empty string.
			if (text.Length == 1)
				return new[]
				       {
				       	character.ToString(),
				       	null,
				       };

			return new[]
			       {
			       	character.ToString(),
			       	text.Substring(1).TrimToNull(),
			       };
		}

		/// <summary>
		/// Break off a cluster of tokens that conform to the grammar or ([Name] [ConditionalOperator] [Value]).
		/// </summary>
		/// <param name="text">The text to access.</param>
		/// <returns>
		/// A collection containing a cluster of [Name] [ConditionalOperator] [Value] and the remaining unaccessed part of the text.
		/// </returns>
		/// <exception cref="NameNotFoundException">If we unexpectedly reach the end of the input when breaking off a name token.</exception>
		/// <exception cref="InvalidNameException">If the input stream contains an invalid name at the current input position.</exception>
		/// <exception cref="ConditionalOperatorNotFoundException">If we unexpectedly reach the end of the input when breaking off a conditional operator token.</exception>
		/// <exception cref="ValueNotFoundException">If we unexpectedly reach the end of the input when breaking off a value token.</exception>
		public TokenClusterAndRemaining BreakOffConditionalTokenCluster(string text)
		{
			text = text.TrimToNull();

			// This also fires for the cluster parsed after the loop when input ended while a
			// cluster was expected, yielding the "name not found" error.
			if(!HasMoreTokens(text))
				throw new NameNotFoundException(InputText, text + trailingWhitespace, "Unexpectedly reached the end of the input when expecting to find a property name.");

			var step = BreakOffNameToken(text);
			var name = step.Token;
			text = step.Remaining;

			if (!HasMoreTokens(text))
				throw new ConditionalOperatorNotFoundException(InputText, text + trailingWhitespace, "Unexpectedly reached the end of the input when expecting to find a conditional operator.");

			step = BreakOffConditionalOperatorToken(text);
			var operation = step.Token;
			text = step.Remaining;

			if (!HasMoreTokens(text))
				throw new ValueNotFoundException(InputText, text + trailingWhitespace, "Unexpectedly reached the end of the input when expecting to find a value.");

			// The name is passed on so the value can be checked against that field's type.
			step = BreakOffValueToken(text, (string)name);
			var value = step.Token;
			text = step.Remaining;

			return new TokenClusterAndRemaining(name, operation, value, text);
		}

		/// <summary>
		/// Break off a name token from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <returns>
		/// A name token
		/// and the remainder of the supplied string.
		/// </returns>
		public TokenAndRemaining BreakOffNameToken(string text)
		{
			// Names stop at operator characters as well as spaces, so "age>=3" yields "age"
			// without needing whitespace.
			var splitAtSpace = BreakOffToken(text, new List<char>{' ', ')', '<', '>', '=', '!'});
			var token = splitAtSpace[0];

			if(IsReservedKeyword(token))
				throw new ExpectedNameButFoundReservedKeywordException(InputText, text + trailingWhitespace, token);

			if(IsInvalidName(token))
				throw new InvalidNameException(InputText, text + trailingWhitespace, token);

			// Name checking only happens when field types are known; otherwise any well-formed
			// name is accepted.
			if(FieldTypes != null && !FieldTypes.ContainsKey(token))
				throw new UnrecognizedNameException("{0} is not a recognized name.".FormatWith(token));

			return TokenFactory.NameAndRemaining(splitAtSpace);
		}

		/// <summary>
		/// Is the supplied string found in the <see cref="Syntax.Keywords"/>?
		/// </summary>
		/// <param name="text">The string to inspect.</param>
		/// <returns>True when the supplied string is found in the keyword grammar.  False otherwise.</returns>
		public bool IsReservedKeyword(string text)
		{
			// Keywords are compared in lower case, so "AND" and "And" are both reserved.
			return Syntax.Keywords.Contains(text.ToLowerInvariant().TrimToNull());
		}

		/// <summary>
		/// Is the supplied string not allowed as a name.
		/// </summary>
		/// <param name="text">The string to inspect.</param>
		/// <returns>True the string does not conform to what is allowed to be used as a name.  False otherwise.</returns>
		public bool IsInvalidName(string text)
		{
			text = text.TrimToNull();

			// The first character must be a letter, a digit or '@'; later characters may also be
			// '_' or '.'.
			if (!text[0].IsLetterOrDigit() && text[0] != '@')
				return true;

			if (text.Length > 1 && !text.Substring(1).ContainsOnlyLettersAndDigitsAnd('_', '.'))
				return true;

			return false;
		}

		/// <summary>
		/// Get the next token as a <see cref="TokenCategory.ConditionalOperator"/> and the remainder of the provided string.
		/// </summary>
		/// <param name="text">The string to check for the expected token.</param>
		/// <returns>The next token as a <see cref="TokenCategory.ConditionalOperator"/> and the remainder of the provided string.</returns>
		/// <exception cref="ConditionalOperatorNotFoundException">If the next token is not one found in <see cref="Syntax.ConditionalOperators"/></exception>
		public TokenAndRemaining BreakOffConditionalOperatorToken(string text)
		{
			// Whitespace is trimmed before matching so the operator may be separated from the name
			// by any amount of it.
			text = text.TrimToNull();

			string[] split;

			try
			{
				// An unexpected token is rewrapped into an error that carries the full input and
				// the current position.
				split = BreakOffExpectedToken(text, Syntax.ConditionalOperators.Keys);
			}
			catch (UnexpectedTokenException ex)
			{
				throw new ConditionalOperatorNotFoundException(InputText, text + trailingWhitespace, ex);
			}

			return TokenFactory.ConditionalOperatorAndRemaining(split);
		}

		/// <summary>
		/// Get the next token as a <see cref="TokenCategory.LogicalOperator"/> and the remainder of the provided string.
		/// </summary>
		/// <param name="text">The string to check for the expected token.</param>
		/// <returns>The next token as a <see cref="TokenCategory.LogicalOperator"/> and the remainder of the provided string.</returns>
		/// <exception cref="LogicalOperatorNotFoundException">If the next token is not one found in <see cref="Syntax.LogicalOperators"/></exception>
		public TokenAndRemaining BreakOffLogicalOperatorToken(string text)
		{
			text = text.TrimToNull();

			string[] split;

			try
			{
				split = BreakOffExpectedToken(text, Syntax.LogicalOperators.Keys);
			}
			catch (UnexpectedTokenException ex)
			{
				throw new LogicalOperatorNotFoundException(InputText, text + trailingWhitespace, ex);
			}

			return TokenFactory.LogicalOperatorAndRemaining(split);
		}

		/// <summary>
		/// Break off a Value token from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <param name="fieldName">The field name associated with the value you're breaking off of.</param>
		/// <returns>
		/// A value token 
		/// and the remainder of the supplied string.
		/// </returns>
		public TokenAndRemaining BreakOffValueToken(string text, string fieldName)
		{
			text = text.TrimToNull();

			if(text.IsNull())
				throw new ArgumentException("Cannot parse a value from an insignificant string (null, empty, or whitespace).");

			string[] split;

			// If a field exists with the supplied name, we should retrieve its ValueType and attempt to enforce value consistency.
			FindConditionsType? fieldType = null;
			// Without field types, fieldType stays null and every value kind is accepted.
			if (FieldTypes != null)
			{
				if (!FieldTypes.ContainsKey(fieldName))
					throw new UnrecognizedNameException("{0} is not a recognized name.".FormatWith(fieldName));

				// GetValueType throws ArgumentException for a field type that is not text,
				// numeric, date/time or boolean.
				fieldType = FieldTypes[fieldName].GetValueType();
			}

			// Is this a quotation-enclosed string token?
			if (text.StartsWith("\""))
			{
				fieldType.EnsureTypeIsNullOrMatches(FindConditionsType.Text);
				split = BreakOffStringTokenEnclosedWithDoubleQuotes(text);
				
				return TokenFactory.StringValueAndRemaining(split);
			}

			// Is this an apostrophe-enclosed string token?
			if (text.StartsWith("\'"))
			{
				fieldType.EnsureTypeIsNullOrMatches(FindConditionsType.Text);
				split = BreakOffStringTokenEnclosedWithSingleQuotes(text);
				
				return TokenFactory.StringValueAndRemaining(split);
			}

			// Is this a date-enclosed value token?
			if (text.StartsWith("["))
			{
				fieldType.EnsureTypeIsNullOrMatches(FindConditionsType.DateTime);
				split = BreakOffDateTimeToken(text);
				
				return TokenFactory.DateTimeValueAndRemaining(split);
			}

			// The value token is not enclosed in some syntax representing complex data.
			split = BreakOffNonEnclosedValueToken(text);
			var value = split[0];

			// Null is tested before boolean and numeric and is accepted for a field of any type;
			// the field type travels with the token.
			if (IsNullValue(value))
			{
				return TokenFactory.NullValueAndRemaining(split, fieldType);
			}

			if (IsBooleanValue(value))
			{
				fieldType.EnsureTypeIsNullOrMatches(FindConditionsType.Boolean);
				return TokenFactory.BooleanValueAndRemaining(split);
			}

			// Any value decimal.TryParse accepts counts as numeric, under the current culture's
			// number format.
			if(IsNumericValue(value))
			{
				fieldType.EnsureTypeIsNullOrMatches(FindConditionsType.Numeric);
				return TokenFactory.NumericValueAndRemaining(split);
			}

			// Reached when an unquoted word is not null, true, false or a number, such as a bare
			// text value missing its quotes.
			throw new UnrecognizedValueException(InputText, text + trailingWhitespace, split[0]);
		}

		public static bool IsBooleanValue(string token)
		{
			token = token.TrimToNull();
			if(token != null)
				token = token.ToLowerInvariant();

			return
				token == "true" ||
				token == "false";
		}

		public static bool IsNumericValue(string token)
		{
			decimal d;
			return decimal.TryParse(token, out d);
		}

		public static bool IsNullValue(string token)
		{
			return
				token.TrimToNull().NullSafeToLowerInvariant() == "null";
		}

		/// <summary>
		/// Break off a <see cref="TokenCategory.Value"/>, delimited with ", escaped with \, from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <returns>
		/// A array containing a string <see cref="Token"/> (excluding the beginning and ending quotes), and the remainder of the supplied string.
		/// </returns>
		public string[] BreakOffStringTokenEnclosedWithDoubleQuotes(string text)
		{
			return BreakOffEnclosedToken(text, '"', '"', '\\', includeEnclosingCharacters: false);
		}

		/// <summary>
		/// Break off a <see cref="TokenCategory.Value"/>, delimited with ', escaped with \, from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <returns>
		/// A array containing a string <see cref="Token"/> (excluding the beginning and ending single quotes), and the remainder of the supplied string.
		/// </returns>
		public string[] BreakOffStringTokenEnclosedWithSingleQuotes(string text)
		{
			return BreakOffEnclosedToken(text, '\'', '\'', '\\', includeEnclosingCharacters: false);
		}

		public string[] BreakOffDateTimeToken(string text)
		{
			return BreakOffEnclosedToken(text, '[', ']', escape: '\\', includeEnclosingCharacters: false);
		}

		/// <summary>
		/// Break off a <see cref="TokenCategory.Value"/>, excluding white space, from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <returns>
		/// A array containing a value <see cref="Token"/> (excluding ending whitespace), and the remainder of the supplied string.
		/// </returns>
		public string[] BreakOffNonEnclosedValueToken(string text)
		{
			// Unquoted values stop at ')' and operator characters as well as a space, so in "(a =
			// 1)" the value is "1".
			return BreakOffToken(text, new List<char> { ' ', ')', '<', '>', '=', '!' });
		}

		/// <summary>
		/// Attempt to break off a an expected member of a known set of tokens.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <param name="expected">A collection of expected tokens.</param>
		/// <returns>
		/// An array containing the text of the found token, and the remainder of the supplied string.
		/// </returns>
		/// <exception cref="ArgumentException">If the supplied string (<paramref name="text"/>) is insignificant (null, empty, whitespace).</exception>
		/// <exception cref="UnexpectedTokenException">If the parsed token isn't an expected member of the supplied set of tokens.</exception>
		public string[] BreakOffExpectedToken(string text, ICollection<string> expected)
		{
			text = text.TrimToNull();

			if (text.IsNull())
				throw new ArgumentException("Cannot parse a token from an insignificant string (null, empty, or whitespace).");

			// Operators without any letters or digits (such as "<=") are matched by prefix, since
			// they need no surrounding whitespace. The first match in collection order wins, so a
			// longer operator must come before any shorter one that is its prefix.
			foreach (var expectedToken in expected)
				if(expectedToken.CountAllLettersAndDigits() == 0 && text.StartsWith(expectedToken))
					return SplitAtIndex(text, expectedToken.Length);

			var split = BreakOffToken(text);

			var token = split[0];
			var remaining = split[1];

			// Word operators are looked up in lower case, so the expected set must hold lower-case
			// keys.
			if (!expected.Contains(token.ToLowerInvariant()))
				throw new UnexpectedTokenException(token, expected);

			return new[] { token, remaining };
		}
		
		/// <summary>
		/// Break off an enclosed token (such as a quoted string), escaped with <paramref name="escape"/>, from the supplied string.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <param name="start">The character enclosing the beginning of the token.</param>
		/// <param name="end">The character enclosing the ending of the token.</param>
		/// <param name="escape">The character escaping special characters in the token.</param>
		/// <param name="includeEnclosingCharacters">Determines if the supplied enclosing characters should be included in the returning token.</param>
		/// <returns>
		/// A array containing an enclosed <see cref="Token"/>, and the remainder of the supplied string.
		/// </returns>
		/// <exception cref="ArgumentException">If the supplied string (<paramref name="text"/>) is insignificant (null, empty, whitespace) OR it does not begin with the the expected <paramref name="start"/> character.</exception>
		/// <exception cref="TerminatingCharacterNotFoundException">If the stream terminates prior to finding the expected terminating(<paramref name="end"/>) character.</exception>
		public string[] BreakOffEnclosedToken(string text, char start, char end, char? escape, bool includeEnclosingCharacters)
		{
			text = text.TrimToNull();

			if (text.IsNull())
				throw new ArgumentException("Cannot parse an enclosed token from an insignificant string (null, empty, or whitespace).");

			if (text[0] != start)
				throw new ArgumentException("Cannot parse an enclosed token because the given string did not start with a {0} character.".FormatWith(start));

			var i = 0;
			var token = new StringBuilder();
			var terminated = false;
			var escaped = false;
			// Walks until an unescaped end character. An escape character is dropped and the next
			// character is kept literally, so "\"a\\\"b\"" gives a"b.
			while (!terminated)
			{
				if (!escaped)
					token.Append(text[i]);

				i++;
				// Running out of text before the closing character raises an error rather than
				// returning a partial token.
				if (i >= text.Length)
					throw new TerminatingCharacterNotFoundException(InputText, text + trailingWhitespace, end);

				if (escape != null && text[i] == escape.Value && !escaped)
					escaped = true;
				else if (text[i] == end && !escaped)
				{
					token.Append(text[i]);
					terminated = true;
				}
				else if (escaped)
					escaped = false;
			}

			var breakPosition = i + 1;
			var tok = token.ToString();
			var remaining = text.Length > breakPosition ? text.Substring(breakPosition) : null;

			remaining = remaining.TrimToNull();

			// Removes exactly the first and last characters, which are the opening and closing
			// delimiters.
			if(!includeEnclosingCharacters)
				tok = tok.Substring(1, tok.Length - 2);

			return new[] { tok, remaining };
		}

		/// <summary>
		/// Break off a WhiteSpace-separated token from the supplied text.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <returns>
		/// An array of a string token <see cref="Token"/>, and the remainder of the supplied string.
		/// </returns>
		public string[] BreakOffToken(string text)
		{
			// The default splits on whitespace and parentheses, so "or(" gives "or" and leaves
			// "(".
			return BreakOffToken(text, new List<char> { ' ', '\r', '\n', '\t', '(', ')' });
		}
	
		/// <summary>
		/// Break off a token that stops at any of the supplied break points.
		/// </summary>
		/// <param name="text">The text to peel a token off of.</param>
		/// <param name="terminatingCharacters">The character which identify the end of the token.</param>
		/// <returns>
		/// An array of a character partitioned string <see cref="Token"/>, and the remainder of the supplied string.
		/// </returns>
		public string[] BreakOffToken(string text, IList<char> terminatingCharacters)
		{
			text = text.TrimToNull();

			if(text.IsNull())
				throw new ArgumentException("Cannot parse a token from an insignificant string (null, empty, or whitespace).");

			var i = 0;
			// If no terminating character is found, i reaches text.Length and the whole text
			// becomes the token.
			while (i < text.Length && !terminatingCharacters.Contains(text[i]))
				i++;

			return SplitAtIndex(text, i);
		}

		/// <summary>
		/// Break off a string at a certain index location, trimming any remaining significant whitespace.
		/// </summary>
		/// <param name="text">The text to split.</param>
		/// <param name="index">The position at which to split.</param>
		/// <returns>
		/// An array containing the split text, and the remainder of the supplied string (when applicable).
		/// </returns>
		public string[] SplitAtIndex(string text, int index)
		{
			string token, remaining;

			// An index of zero (text starting with a terminator) returns the whole text as the
			// token with nothing remaining, rather than an empty token.
			if(index <= 0)
			{
				token = text;
				remaining = null;
			}
			else
			{
				token = text.Substring(0, index);
				// The remainder is trimmed and becomes null when only whitespace is left, which
				// HasMoreTokens treats as end of input.
				remaining = text.Substring(index).TrimToNull();
			}

			return new[] { token, remaining };
		}
	}

	#endregion TokenParser
}
