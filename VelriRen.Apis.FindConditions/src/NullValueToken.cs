/*
 * Stores the raw text itself as the value, with a null Type.
 */
namespace VelriRen.Apis.FindConditions
{
	public class NullValueToken : ValueToken
	{
		public NullValueToken(string text) : base(text, null) {}

		protected override void initValue(string text)
		{
			value = text;
		}
	}
}
