/*
 * Value token for text, in which the word null in any letter case stands for no value.
 */
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public class StringValueToken : ValueToken
	{
		public StringValueToken(string text) : base(text, typeof(string))
		{
		}

		protected override void initValue(string text)
		{
			if (text.NullSafeToLowerInvariant() == "null")
				value = null;
			else
				value = text;
		}
	}

}
