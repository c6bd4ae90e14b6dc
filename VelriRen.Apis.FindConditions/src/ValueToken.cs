/*
 * Base for typed value tokens; the constructor calls the subclass's initValue before assigning
 * Type and before any subclass constructor body runs.
 */
using System;

namespace VelriRen.Apis.FindConditions
{
	public abstract class ValueToken : Token
	{
		protected object value;

		protected abstract void initValue(string text);

		protected ValueToken(string text, Type type) : base(text, TokenCategory.Value)
		{
			initValue(text);
			Type = type;
		}

		public object Value { get { return value; } }

		public Type Type { get; set; }
	}
}
