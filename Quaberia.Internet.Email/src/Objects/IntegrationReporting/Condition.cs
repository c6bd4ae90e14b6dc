/*
 * Holds one filter rule for integration reporting: a field, a comparison Function, a Value, and
 * the Operator that joins it to the next rule. FieldName falls back to the attached Field's name.
 * ShouldSerializeField returning false keeps Field out of XmlSerializer output, so only the name
 * is stored. GetXPath renders the rule for the field matched by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class Condition
	{
		private string _fieldName;

		public Field Field { get; set; }
		public virtual bool ShouldSerializeField()
		{
			return false;
		}

		public string FieldName
		{
			get
			{
				// The name is cached on first read, so later changes to Field do not affect it;
				// setting FieldName to null brings the fallback back.
				if(_fieldName == null && Field != null)
				{
					_fieldName = Field.Name;
				}

				return _fieldName;
			}
			set
			{
				_fieldName = value;
			}
		}
		
		public Function Function { get; set; }

		public string Value { get; set; }

		/// <summary>
		/// Ignored for the last condition in IntegrationReportHelper.BuildConditionsXPath.
		/// </summary>
		public Operator Operator { get; set; }

		/// <summary>
		/// Example: Equal on field XPath "Amount" with Value 5 gives "Amount='5'". Text values
		/// are written as XPath string literals, so quotes inside them are kept.
		/// </summary>
		public string GetXPath(List<Field> fields)
		{
			// Unlike IntegrationReportHelper.GetConditionFieldXPath, there is no "Error XPath"
			// fallback, and a null fields list throws.
			var field = fields.FirstOrDefault(t => t.Name == FieldName);
			if (field == null) throw new Exception($"The field {FieldName} used in the condition is no longer a valid field.");

			var xpath = field.XPath;

			switch (Function)
			{
				case Function.Contains:
					return $"contains({xpath}, {ToXPathLiteral(Value)})";
				case Function.Equal:
					return $"{xpath}={ToXPathLiteral(Value)}";
				case Function.GreaterThan:
					// Numeric and string-length comparisons insert Value unquoted, so it must be
					// XPath number text such as 5.
					return $"{xpath} > {Value}";
				case Function.GreaterThanOrEqualTo:
					return $"{xpath} >= {Value}";
				case Function.LessThan:
					return $"{xpath} < {Value}";
				case Function.LessThanOrEqualTo:
					return $"{xpath} <= {Value}";
				case Function.NotContains:
					return $"not(contains({xpath}, {ToXPathLiteral(Value)}))";
				case Function.NotEqual:
					return $"{xpath} != {ToXPathLiteral(Value)}";
				case Function.NotStartsWith:
					return $"not(starts-with({xpath}, {ToXPathLiteral(Value)}))";
				case Function.StartsWith:
					return $"starts-with({xpath}, {ToXPathLiteral(Value)})";
				case Function.StringLengthGreaterThan:
					return $"string-length({xpath}) > {Value}";
				case Function.StringLengthGreaterThanOrEqualTo:
					return $"string-length({xpath}) >= {Value}";
				case Function.StringLengthLessThan:
					return $"string-length({xpath}) < {Value}";
				case Function.StringLengthLessThanOrEqualTo:
					return $"string-length({xpath}) <= {Value}";
				default:
					throw new Exception("Unsupported Function");
			}
		}

		/// <summary>
		/// Uses the same rules as the helper's version; for example, It's contains no double quote,
		/// so it becomes "It's".
		/// </summary>
		private static string ToXPathLiteral(string value)
		{
			value = value ?? string.Empty;
			if (!value.Contains("'")) return $"'{value}'";
			if (!value.Contains("\"")) return $"\"{value}\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}
	}
}
