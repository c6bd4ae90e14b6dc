/*
 * Turns condition text into a query expression tree in three stages. A TokenParser, seeded with
 * field names from an optional result type, splits the text into tokens; a TokenArranger reorders
 * them; and a stack evaluation folds them into nested query expressions. Each entry point feeds
 * the next, so callers can start at whichever stage matches the input they already hold. In the
 * final stage each condition arrives as a name, value and conditional operator triple, and each
 * logical operator combines the two most recent results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorletor.Extensions;
using VelriRen.PSA.Common.Expressions;

namespace VelriRen.Apis.FindConditions
{
	public static class QueryExpressionBuilder
	{
		public static QueryBinaryExpression CreateQueryExpressionFor(string text)
		{
			return CreateQueryExpressionFor(text, null);
		}

		public static QueryBinaryExpression CreateQueryExpressionFor<TFindResult>(string text)
		{
			return CreateQueryExpressionFor(text, typeof(TFindResult));
		}

		public static QueryBinaryExpression CreateQueryExpressionFor(string text, Type findResultType)
		{
			// The non-generic single-argument overload passes a null findResultType here.
			var tokenParser = new TokenParser().InitFieldNamesFrom(findResultType);
			var tokens = tokenParser.ParseTokens(text);
			return CreateQueryExpressionFromParsedTokens(tokens);
		}

		public static QueryBinaryExpression CreateQueryExpressionFromParsedTokens(IList<Token> tokens)
		{
			var arranger = new TokenArranger();
			var arrangedTokens = arranger.ToPostfixNotationOrder(tokens);
			return CreateQueryExpressionFromTokensArrangedInPostfixNotationOrder(arrangedTokens);
		}

		public static QueryBinaryExpression CreateQueryExpressionFromTokensArrangedInPostfixNotationOrder(IList<Token> tokens)
		{
			// Reversing before pushing makes Pop return tokens in their original order, first
			// token first.
			var tokensStack = new Stack<Token>(tokens.Reverse());
			var queryStack = new Stack<QueryExpression>();

			while (tokensStack.Count > 0)
			{
				// A token counts as a logical operator when its lowercased text is a
				// Syntax.LogicalOperators key; any other token must start a name, value,
				// conditional operator triple.
				if (Syntax.LogicalOperators.Keys.Contains(tokensStack.Peek().ToString().ToLower()))
				{
					// Should be equal to or greater than 2 tokens left. Otherwise it is not a
					// valid list of postfix ordered tokens.
					if (queryStack.Count < 2) throw new ArgumentException("The given input tokens are not in proper postfix notation order.");

					var operatorToken = tokensStack.Pop().ToLogicalOperatorToken();
					// Right is popped before left because the left operand was pushed first; with
					// results C1 then C2 on the stack, an And token yields And(C1, C2).
					var rightOperand = queryStack.Pop();
					var leftOperand = queryStack.Pop();

					QueryBinaryExpression query;
					if (operatorToken.Operator == LogicalOperator.And)
						query = new QueryAndExpression(leftOperand, rightOperand);
					else if (operatorToken.Operator == LogicalOperator.Or)
						query = new QueryOrExpression(leftOperand, rightOperand);
					else
						throw new ArgumentException(
							"\"{0}\" is not supported as a logical operator.".FormatWith(operatorToken.Text)
						);
					queryStack.Push(query);
				}
				else
				{
					// Should be equal to or greater than 3 tokens left. Otherwise it is not a
					// valid list of postfix ordered tokens.
					if (tokensStack.Count < 3) throw new ArgumentException("The given input tokens are not in proper postfix notation order.");

					// The triple is read as name, then value, then conditional operator, so a
					// condition on Age with value 3 arrives as the tokens Age, 3 and then its
					// operator.
					var name = tokensStack.Pop();
					var value = tokensStack.Pop().ToValueToken();
					var conditionalOperator = tokensStack.Pop().ToConditionalOperatorToken();

					var nameQuery = new QueryPropertyExpression(name.Text);
					var valueQuery = new QueryConstantExpression(value.Value, value.Type);
					QueryBinaryExpression query;

					switch (conditionalOperator.Operator)
					{
						case ConditionalOperator.EqualTo:
							query = new QueryEqualToExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.NotEqualTo:
							query = new QueryNotEqualToExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.LessThan:
							query = new QueryLessThanExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.LessThanOrEqualTo:
							query = new QueryLessThanOrEqualToExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.GreaterThan:
							query = new QueryGreaterThanExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.GreaterThanOrEqualTo:
							query = new QueryGreaterThanOrEqualToExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.Contains:
							query = new QueryContainsExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.Like:
							query = new QueryLikeExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.NotContains:
							query = new QueryNotContainsExpression(nameQuery, valueQuery);
							break;

						case ConditionalOperator.NotLike:
							query = new QueryNotLikeExpression(nameQuery, valueQuery);
							break;

						default:
							throw new ArgumentException(
								"{0} is not a supported conditional operator.".FormatWith(
									conditionalOperator.Operator
								)
							);
					}

					queryStack.Push(query);
				}
			}

			// Leftover results mean that not every condition was joined by a logical operator; an
			// empty token list instead leaves the stack empty, so Stack.Pop throws
			// InvalidOperationException.
			if (queryStack.Count > 1) throw new ArgumentException("The given input tokens are not in proper postfix notation order.");
			// Every pushed entry is a QueryBinaryExpression, so the as-cast yields the built tree.
			return queryStack.Pop() as QueryBinaryExpression;
		}
	}
}
