/*
 * Parses integer text, yielding null instead of throwing when TryParse fails.
 */
using JetBrains.Annotations;

namespace Lorletor.Extensions
{
	public static class IntUtil
	{
		public static int? ParseNullable(string text)
		{
			int value;
			if (int.TryParse(text, out value)) return value;
			return null;
		}
	}
}
