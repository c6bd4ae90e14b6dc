using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriRen.Apis.FindConditions
{
	public class TokenArranger
	{
		public IList<Token> ToPostfixNotationOrder(IList<Token> tokensInInfixNotation)
		{
			// Use Dijkstra's shunting-yard algorithm.
			// Source: http://en.wikipedia.org/wiki/Shunting_yard_algorithm

			var reversedTokens = new Stack<Token>(tokensInInfixNotation.Reverse());
			var outputTokens = new Stack<Token>();
			var operatorStack = new Stack<Token>();
			bool readingLeftSide = true;

			while (reversedTokens.Count > 0) {
				var token = reversedTokens.Pop();

				if (readingLeftSide) {
					// On the left side a term is expected, so any "(" before it is pushed as a
					// grouping marker.
					if ((string)token == "(") {
						operatorStack.Push(token);
						continue;
					}

					// Assemble the op stack such that the comparison operator comes before the other full item (which is an actual full term at this point).
					outputTokens.Push(token);
					// Takes the operator and value that follow the name; input must have a full
					// name, operator, value triple here or Pop throws.
					operatorStack.Push(reversedTokens.Pop());
					outputTokens.Push(reversedTokens.Pop());
					outputTokens.Push(operatorStack.Pop());

					readingLeftSide = false;
				} else {

					// Pops operators back to the matching "("; finding none means a ")" had no
					// opener.
					if ((string)token == ")") {
						while (operatorStack.Count > 0 && (string)operatorStack.Peek() != "(")
							outputTokens.Push(operatorStack.Pop());

						if (operatorStack.Count == 0)
							throw new UnbalancedParenthesisException();

						operatorStack.Pop();
						continue;
					}

					// Anything after a term other than ")" must be a logical operator, or the
					// conversion throws.
					var tokenToLogicalOperator = TokenConversionExtensions.ToLogicalOperatorToken(token);
					var precedence = GetLogicalOperatorPrecedence(tokenToLogicalOperator);

					// Using <= pops equal-precedence operators too, making operators of the same
					// level left-associative.
					while (operatorStack.Count > 0 && (string)operatorStack.Peek() != "(" && precedence <= GetLogicalOperatorPrecedence(operatorStack.Peek()))
						outputTokens.Push(operatorStack.Pop());

					operatorStack.Push(tokenToLogicalOperator);
					readingLeftSide = true;
				}
			}

			while (operatorStack.Count > 0) {
				var op = operatorStack.Pop();
				// A "(" left over at the end never had its closing parenthesis.
				if ((string)op == "(")
					throw new UnbalancedParenthesisException();
				outputTokens.Push(op);
			}

			// Get it back in postfix order (right side before the op, etc.).
			return outputTokens.Reverse().ToList();
		}

		public int GetLogicalOperatorPrecedence(Token token)
		{
			return TokenConversionExtensions.ToLogicalOperatorToken(token).Operator.GetPrecedence();
		}
	}

}
