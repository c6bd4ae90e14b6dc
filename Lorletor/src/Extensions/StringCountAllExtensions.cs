using System;
using System.Linq;
using JetBrains.Annotations;

namespace Lorletor.Extensions
{
	public static class StringCountAllExtensions
	{
		/// <summary>
		/// Counts the number of characters in this text which are accepted by the specified <paramref name="filter"/>,
		/// as opposed to the characters which would be excluded by the filter.
		/// </summary>
		/// <param name="text">The text which may contain characters which are apart of the desired characters.</param>
		/// <param name="filter">A predicate which filters the counted characters from the string. A character which causes the predicate
		/// to return <b>true</b> will be counted; otherwise, it will not.</param>
		/// <returns>The number of characters in <paramref name="text"/> which are accepted by the specified <paramref name="filter"/>
		/// predicate.</returns>
		[Pure]
		public static long CountAll([NotNull]this string text, [NotNull] Func<char, bool> filter)
		{
			// A null text counts as zero matches rather than throwing, so the CanBeNull overloads
			// that delegate here are null-safe.
			if (text.IsNull()) return 0;
			// The tally is an int and is widened to long only on return.
			int characterCount = 0;

			foreach (char character in text)
			{
				if (filter(character)) characterCount++;
			}

			return characterCount;
		}


		/// <summary>
		/// Counts the number of characters in this text which are the same as <paramref name="characterToCount"/>.
		/// </summary>
		/// <param name="text">The text which may contain characters which are apart of the desired characters.</param>
		/// <param name="characterToCount">The character which should be the only character considered to
		/// be a member of the desired characters.</param>
		/// <returns>The number of characters in <paramref name="text"/> which are the desired character, as specified
		/// by <paramref name="characterToCount"/>.</returns>
		[Pure]
		public static long CountAll([CanBeNull]this string text, char characterToCount)
		{
			return text.CountAll(c => c == characterToCount);
		}


		/// <summary>
		/// Counts the number of characters in this text which are the same as the specified collection of
		/// <paramref name="charactersToCount"/>.
		/// </summary>
		/// <param name="text">The text which may contain characters which are apart of the desired characters.</param>
		/// <param name="charactersToCount">The collection of characters which should be considered to
		/// be a member of the desired characters.</param>
		/// <returns>The number of characters in <paramref name="text"/> which are an element of the specified
		/// collection, as specified by <paramref name="charactersToCount"/>.</returns>
		[Pure]
		public static long CountAll([CanBeNull]this string text, [NotNull] char[] charactersToCount)
		{
			// Contains is a linear scan over the array for every character, so the cost grows with
			// text length times array length.
			return text.CountAll(c => charactersToCount.Contains(c));
		}

		/// <summary>
		/// Counts the number of alphabetical letters in the specified string.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters as well as other characters.</param>
		/// <returns>The number of alphabetical letters in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLetters([CanBeNull]this string text)
		{
			// char.IsLetter is Unicode-aware, so letters outside the Latin alphabet count as well.
			return text.CountAll(c => char.IsLetter(c));
		}


		/// <summary>
		/// Counts all the alphabetical letters and the specified additional character in this
		/// string of text.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters as well as other characters.</param>
		/// <param name="additionalCharacterToKeep">Another character which is counted by the method.</param>
		/// <returns>The number of alphabetical letters and instances of the <paramref name="additionalCharacterToKeep"/> in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLettersAnd([NotNull] this string text, char additionalCharacterToKeep)
		{
			return text.CountAll(c => char.IsLetter(c) || c == additionalCharacterToKeep);
		}

		/// <summary>
		/// Counts all the alphabetical letters and the specified additional characters in this
		/// string of text.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters as well as other characters.</param>
		/// <param name="additionalCharactersToKeep">Other characters which are counted by the method, if they occur.</param>
		/// <returns>The number of alphabetical letters and instances of the <paramref name="additionalCharactersToKeep"/> in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLettersAnd([NotNull] this string text, [NotNull] char[] additionalCharactersToKeep)
		{
			return text.CountAll(c => char.IsLetter(c) || additionalCharactersToKeep.Contains(c));
		}

		/// <summary>
		/// Counts the number of base-10 digits in the specified string.
		/// </summary>
		/// <param name="text">The text which may contain base-10 digits as well as other characters.</param>
		/// <returns>The number of base-10 digits in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllDigits([CanBeNull]this string text)
		{
			// char.IsDigit accepts every Unicode decimal digit, not only '0' to '9'.
			return text.CountAll(c => char.IsDigit(c));
		}


		/// <summary>
		/// Counts all the base-10 digits and the specified additional character in this
		/// string of text.
		/// </summary>
		/// <param name="text">The text which may contain base-10 digits as well as other characters.</param>
		/// <param name="additionalCharacterToKeep">Another character which is counted by the method.</param>
		/// <returns>The amount of base-10 digits and instances of the <paramref name="additionalCharacterToKeep"/> in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllDigitsAnd([NotNull] this string text, char additionalCharacterToKeep)
		{
			return text.CountAll(c => char.IsDigit(c) || c == additionalCharacterToKeep);
		}

		/// <summary>
		/// Counts all the base-10 digits and the specified additional characters in this
		/// string of text.
		/// </summary>
		/// <param name="text">The text which may contain base-10 digits as well as other characters.</param>
		/// <param name="additionalCharactersToKeep">Other characters which are counted by the method, if they occur.</param>
		/// <returns>The amount of base-10 digits and instances of the <paramref name="additionalCharactersToKeep"/> in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllDigitsAnd([NotNull] this string text, [NotNull] char[] additionalCharactersToKeep)
		{
			return text.CountAll(c => char.IsDigit(c) || additionalCharactersToKeep.Contains(c));
		}

		/// <summary>
		/// Counts the number of alphabetical letters and base-10 digits in the specified string.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters and base-10 digits as well as other characters.</param>
		/// <returns>The number of alphabetical letters and base-10 digits in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLettersAndDigits([CanBeNull]this string text)
		{
			// Same Unicode scope as IsLetter and IsDigit combined.
			return text.CountAll(c => char.IsLetterOrDigit(c));
		}

		/// <summary>
		/// Counts all characters which are alphabetical letters, numerical digits, or the specified additional character
		/// in the specified string.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters and base-10 digits as well as other characters.</param>
		/// <param name="additionalCharacterToKeep">Another character which is counted by the method.</param>
		/// <returns>The number of alphabetical letters, base-10 digits, and instances of the <paramref name="additionalCharacterToKeep">
		/// character</paramref> in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLettersAndDigitsAnd([NotNull] this string text, char additionalCharacterToKeep)
		{
			return text.CountAll(c => char.IsLetterOrDigit(c) || c == additionalCharacterToKeep);
		}

		/// <summary>
		/// Counts the number of alphabetical letters, the base-10 digits, and the specified additional characters in this
		/// string of text.
		/// </summary>
		/// <param name="text">The text which may contain alphabetical letters and base-10 digits as well as other characters.</param>
		/// <param name="additionalCharactersToKeep">Other characters which are counted by the method, if they occur.</param>
		/// <returns>The number of alphabetical letters, base-10 digits and instances of the <paramref name="additionalCharactersToKeep"/> in
		/// <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllLettersAndDigitsAnd([NotNull] this string text, [NotNull] char[] additionalCharactersToKeep)
		{
			return text.CountAll(c => char.IsLetterOrDigit(c) || additionalCharactersToKeep.Contains(c));
		}

		/// <summary>
		/// Counts the number of space characters in the specified string.
		/// </summary>
		/// <param name="text">The text which may contain spaces as well as other characters.</param>
		/// <returns>The number of spaces in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllSpaces([CanBeNull]this string text)
		{
			// Only U+0020 is counted; tabs and newlines are not.
			return text.CountAll(c => c == ' ');
		}

		/// <summary>
		/// Counts the number of whitespace characters in this string of text.
		/// </summary>
		/// <param name="text">The text which may contain whitespace characters as well as other characters.</param>
		/// <remarks> This method follows the same definition of a <i>whitespace character</i> as
		/// <see cref="CharExtensions.IsWhitespaceCharacter">CharExtensions.IsWhitespaceCharacter</see>.</remarks>
		/// <returns>The number of whitespace characters in <paramref name="text"/>.</returns>
		[Pure]
		public static long CountAllWhitespaceCharacters([CanBeNull]this string text)
		{
			return text.CountAll(c => c.IsWhitespaceCharacter());
		}
	}
}
