namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// Immutable result of reading one whole condition: its name token, conditional operator token
	/// and value token, plus the input text left unread after the value.
	/// </summary>
	public class TokenClusterAndRemaining
	{
		readonly Token name;
		readonly Token conditionalOperator;
		readonly Token value;
		readonly string remaining;

		public TokenClusterAndRemaining(Token name, Token conditionalOperator, Token value, string remaining)
		{
			this.name = name;
			this.conditionalOperator = conditionalOperator;
			this.value = value;
			this.remaining = remaining;
		}

		public Token Name
		{
			get
			{
				return name;
			}
		}

		public Token ConditionalOperator
		{
			get
			{
				return conditionalOperator;
			}
		}

		public Token Value
		{
			get
			{
				return value;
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
