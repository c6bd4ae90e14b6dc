using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorletor.Extensions
{
	public static class StringInfoExtensions
	{
		/// <summary>
		/// Returns the line number, followed by the number of the character within the text which appears <b>after</b>
		/// the specified <paramref name="index"/> within the line, starting at 1. Any carriage return or newline
		/// characters are counted as the last characters on the current line. E.g., in the text
		/// <code>"a\r\nb"</code>, the character <c>'a'</c> would be designated position (1, 1), <c>'b'</c> would be designated
		/// position (2, 1), and the end of the line represented by the carriage-return and line-feed characters would be designated
		/// the position (1, 3).
		/// </summary>
		/// <param name="text">The string of text within which to find the desired index range of characters.</param>
		/// <param name="index">The 0-based index of the character within the text after which the desired characters should
		/// be returned.</param>
		/// <returns>An array of <see cref="int"/>s containing the line number and the number of the character within the
		/// line, respectively, of the character which appears <b>after</b> the specified <paramref name="index"/>.</returns>
		public static int[] GetLineNumberAndCharacterNumberFromIndex(this string text, int index)
		{
			// A null text yields null rather than a position.
			if (text.IsNull()) return null;
			// An index equal to the length is allowed and refers to the position just past the
			// last character.
			if (index > text.Length) throw new IndexOutOfRangeException();

			List<string> lines = text.LinesWithEndings().ToList();
			int characterCount = 0;
			int currentLine = -1;
			// Whole lines, with their endings, are added until the running total passes the index
			// or the last line is reached. E.g. "a\r\nb" at index 3: the first line has 3
			// characters, the total 3 is not greater than 3, so line 2 is taken.
			while (characterCount <= index && currentLine < lines.Count - 1)
			{
				currentLine++;
				characterCount += lines[currentLine].Length;
			}
			// The current line is removed again so the total becomes that line's starting offset;
			// index 3 minus offset 3 gives column 0, returned 1-based as (2, 1).
			characterCount -= lines[currentLine].Length;
			int characterOnCurrentLine = index - characterCount;
			return new[] { currentLine + 1, characterOnCurrentLine + 1 };
		}
	}
}
