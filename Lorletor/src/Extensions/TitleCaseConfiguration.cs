/*
 * Bundles the separator lists, the special word lists and the first-word and last-word flags that
 * configure title casing. The two ready-made instances differ only in their line separators and in
 * whether the last word in a line is always capitalized. They share the same standard arrays by
 * reference, so changing an element of one shared array changes it for both.
 */
using JetBrains.Annotations;

namespace Lorletor.Extensions
{
	public class TitleCaseConfiguration
	{
		private static readonly string[] StandardLineSeparators = { "-", ":", "," };

		private static readonly string[] StandardSubWordSeparators = { ".", ",", ";", ":", "!", "?", "'", "&" };

		private static readonly string[] StandardWordBeginningsWhichRequireASubsequentCapitalization = { "Mc" };

		/// <summary>
		/// All of these endings are lowercase contractions that begin with an apostrophe.
		/// </summary>
		private static readonly string[] StandardWordEndingsWhichForbidCapitals = { "'s", "'t", "'m", "'d", "'ve", "'ll", "'re" };

		/// <summary>
		/// Several entries include a trailing or surrounding space, such as ". " and " &amp; ",
		/// while the plain " " comes last. "-" appears here and also among the standard line
		/// separators.
		/// </summary>
		private static readonly string[] StandardWordSeparators = {
			"-",
			". ",
			", ",
			"; ",
			": ",
			"! ",
			"? ",
			"=",
			"+",
			"*",
			"/",
			"\\",
			" & ",
			"$",
			"(",
			")",
			"[",
			"]",
			"{",
			"}",
			"|",
			"`",
			"~",
			"#",
			"%",
			"<",
			">",
			" "
		};

		private static readonly string[] StandardWordsWhichShouldNotBeCapitalized = { "a", "an", "the", "but", "if", "and", "or", "nor", "to", "of", "at", "for", "in", 
			"than", "with" };

		/// <summary>
		/// Lines split only on ",", and the last word in a line is not forced to a capital, unlike
		/// Standard.
		/// </summary>
		public static readonly TitleCaseConfiguration AlphabeticalIndex = new TitleCaseConfiguration
		{
			LineSeparators = new[] { "," },
			WordSeparators = StandardWordSeparators,
			SubWordSeparators = StandardSubWordSeparators,
			WordsWhichShouldNotBeCapitalized = StandardWordsWhichShouldNotBeCapitalized,
			WordBeginningsWhichRequireASubsequentCapitalization = StandardWordBeginningsWhichRequireASubsequentCapitalization,
			WordEndingsWhichForbidCapitals = StandardWordEndingsWhichForbidCapitals,
			AlwaysCapitalizeFirstWordInLine = true,
			AlwaysCapitalizeLastWordInLine = false
		};

		public static readonly TitleCaseConfiguration Standard = new TitleCaseConfiguration
		{
			LineSeparators = StandardLineSeparators,
			WordSeparators = StandardWordSeparators,
			SubWordSeparators = StandardSubWordSeparators,
			WordsWhichShouldNotBeCapitalized = StandardWordsWhichShouldNotBeCapitalized,
			WordBeginningsWhichRequireASubsequentCapitalization = StandardWordBeginningsWhichRequireASubsequentCapitalization,
			WordEndingsWhichForbidCapitals = StandardWordEndingsWhichForbidCapitals,
			AlwaysCapitalizeFirstWordInLine = true,
			AlwaysCapitalizeLastWordInLine = true
		};

		/// <summary>
		/// Every array setter accepts null, so code that reads these settings must expect any of
		/// the arrays to be missing.
		/// </summary>
		public string[] LineSeparators { get; [CanBeNull] set; }
		public string[] WordSeparators { get; [CanBeNull] set; }
		public string[] SubWordSeparators { get; [CanBeNull] set; }
		public string[] WordsWhichShouldNotBeCapitalized { get; [CanBeNull] set; }
		public string[] WordBeginningsWhichRequireASubsequentCapitalization { get; [CanBeNull] set; }
		public string[] WordEndingsWhichForbidCapitals { get; [CanBeNull] set; }
		public bool AlwaysCapitalizeFirstWordInLine { get; set; }
		public bool AlwaysCapitalizeLastWordInLine { get; set; }
	}
}
