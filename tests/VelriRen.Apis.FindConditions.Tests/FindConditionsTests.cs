using System;
using System.Linq;
using VelriRen.PSA.Common.Expressions;
using Lorletor.Extensions;
using Xunit;

namespace VelriRen.Apis.FindConditions.Tests
{
	public class FindConditionsTests
	{
		public class Opportunity
		{
			public string Name { get; set; }
			public decimal Amount { get; set; }
			public bool IsClosed { get; set; }
		}

		[Fact]
		public void AConditionStringIsParsedIntoItsTokensAndConditionTreeAndABadOneIsRejected()
		{
			const string text = "Name = \"Mugs order\" and (Amount > 10 or IsClosed = true)";

			var tokens = new TokenParser().InitFieldNamesFrom(typeof(Opportunity)).ParseTokens(text);
			Assert.Equal(new[] { "Name", "=", "Mugs order", "and", "(", "Amount", ">", "10", "or", "IsClosed", "=", "true", ")" },
				tokens.Select(t => t.Text.Trim('"')).ToArray());
			Assert.Equal(TokenCategory.Value, tokens[7].Category);

			var tree = Assert.IsType<QueryAndExpression>(QueryExpressionBuilder.CreateQueryExpressionFor<Opportunity>(text));
			var name = Assert.IsType<QueryEqualToExpression>(tree.Left);
			Assert.Equal("Name", ((QueryPropertyExpression)name.Left).Name);
			Assert.Equal("Mugs order", ((QueryConstantExpression)name.Right).Value);
			var or = Assert.IsType<QueryOrExpression>(tree.Right);
			var amount = Assert.IsType<QueryGreaterThanExpression>(or.Left);
			Assert.Equal("Amount", ((QueryPropertyExpression)amount.Left).Name);
			Assert.Equal(10m, Convert.ToDecimal(((QueryConstantExpression)amount.Right).Value));
			var closed = Assert.IsType<QueryEqualToExpression>(or.Right);
			Assert.Equal(true, ((QueryConstantExpression)closed.Right).Value);

			Assert.Throws<MissingClosedParenthesisException>(() => QueryExpressionBuilder.CreateQueryExpressionFor<Opportunity>("Name = \"Mugs order\" and (Amount > 10"));
			Assert.Throws<UnrecognizedNameException>(() => QueryExpressionBuilder.CreateQueryExpressionFor<Opportunity>("Colour = \"red\""));
		}

		[Fact]
		public void ANewShortGuidIsTheShortFormAndReadsBackAsAGuid()
		{
			var id = ShortGuid.New();
			Assert.Equal(22, id.Value.Length);
			Assert.Equal(id.Value, id.ToGuid().ToShortGuid().Value);
		}
	}
}
