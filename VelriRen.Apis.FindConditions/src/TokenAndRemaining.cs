/*
 * Immutable pair of one token read from the input and the input text still left after it.
 */
namespace VelriRen.Apis.FindConditions
{
	public class TokenAndRemaining
	{
		readonly Token token;
		readonly string remaining;

		public TokenAndRemaining(Token token, string remaining)
		{
			this.token = token;
			this.remaining = remaining;
		}

		public Token Token
		{
			get
			{
				return token;
			}
		}

		public string Remaining
		{
			get
			{
				return remaining;
			}
		}
	}

}
