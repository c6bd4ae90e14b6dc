/*
 * Pairs a token's raw text with its category, both fixed at construction; ToString and the
 * implicit string conversion both return that text, which QueryExpressionBuilder matches against
 * logical operator keys.
 */
namespace VelriRen.Apis.FindConditions
{
	public class Token
	{
		private readonly string text;
		private readonly TokenCategory category;

		public Token(string text, TokenCategory category)
		{
			this.text = text;
			this.category = category;
		}

		public string Text { get { return text; } }

		public TokenCategory Category { get { return category; } }

		public static implicit operator string(Token token)
		{
			return token.Text;
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
