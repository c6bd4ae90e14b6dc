using System.Text.RegularExpressions;

namespace Quaberia.Internet.Ftp.Helpers
{
	/// <summary>
	/// A file name pattern with * (any run of characters) and ? (one character), matched against
	/// the whole name: "*.xml" matches "a.xml" but not "a.xml.bak".
	/// </summary>
	internal class Wildcard : Regex
	{
		public Wildcard(string pattern, RegexOptions options)
			: base("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", options)
		{
		}
	}
}
