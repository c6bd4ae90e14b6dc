/*
 * Tests a string against a set of prefixes, where a null string never matches. The vowel check
 * lowercases with the invariant culture before testing the five English vowel letters.
 */
using System.Collections.Generic;

namespace Lorletor.Extensions
{
	public static class StringStartsWithExtensions
	{
		public static bool StartsWithAny(this string text, IEnumerable<string> prefixes)
		{
			if (text.IsNull()) return false;

			foreach (string prefix in prefixes)
			{
				if (text.StartsWith(prefix)) return true;
			}

			return false;
		}

		public static bool StartsWithEnglishVowel(this string text)
		{
			return text.NullSafeToLowerInvariant().StartsWithAny(new[] { "a", "e", "i", "o", "u" });
		}
	}
}
