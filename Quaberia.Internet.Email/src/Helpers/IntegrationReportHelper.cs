/*
 * Turns configured integration report inputs into XPath pieces. The constructor deserializes the
 * built-in format catalogue from an XML resource string. The lookup methods answer from that
 * catalogue unless an input's format is "Custom", in which case they read the input's own
 * CustomFileFormat. BuildConditionsXPath resolves each condition's field to an XPath with
 * GetConditionFieldXPath and renders it with BuildConditionXPath. It joins the rendered conditions
 * with their operators inside a single predicate bracket, and string values go through
 * ToXPathLiteral so quotes inside them stay part of the literal. PluralizeDataTypeName stands
 * apart and fits a data type name to a count.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Quaberia.Internet.Email.Objects.IntegrationReporting;
using Quaberia.Internet.Email.Properties;

namespace Quaberia.Internet.Email.Helpers
{
	public class IntegrationReportHelper
	{
		/// <summary>
		/// Set once by the constructor, and GetFileFormats hands out this same instance, so a
		/// caller that changes it changes what every later lookup sees.
		/// </summary>
		private FileFormats _fileFormats;

		public IntegrationReportHelper()
		{
			var xs = new XmlSerializer(typeof(FileFormats));
			using (var textReader = new StringReader(Resources.IntegrationReportingFileFormats))
			{
				// A malformed resource makes the constructor itself throw.
				_fileFormats = (FileFormats)xs.Deserialize(textReader);
			}
		}

		public string GetFormatName(InputFile inputFile)
		{
			if (inputFile.IsCustomFileFormat)
			{
				return inputFile.CustomFileFormat.Name;
			}

			return inputFile.Format;
		}

		public List<Namespace> GetNamespaces(InputFile inputFile)
		{
			if (inputFile.IsCustomFileFormat)
			{
				return inputFile.CustomFileFormat.DefaultNamespaces;
			}

			return _fileFormats.GetNamespaces(inputFile.Format);
		}

		public DataType GetDataType(InputFile inputFile)
		{
			if (inputFile.IsCustomFileFormat)
			{
				// A custom format uses only its first data type; an empty or unset DataTypes list
				// throws here.
				return inputFile.CustomFileFormat.DataTypes[0];
			}

			// Null when the format or data type name is not in the catalogue.
			return _fileFormats.GetDataType(inputFile.Format, inputFile.DataType);
		}

		public FileFormats GetFileFormats()
		{
			return _fileFormats;
		}

		public string GetConditionFieldXPath(Condition condition, List<Field> fields, string errorXPath)
		{
			// A field from the list wins; the special name "Error XPath" is only considered when
			// no field matches or fields is null.
			var field = fields != null ? fields.FirstOrDefault(t => t.Name == condition.FieldName) : null;
			if (field != null)
			{
				return field.XPath;
			}

			if (condition.FieldName == "Error XPath")
			{
				if (string.IsNullOrEmpty(errorXPath))
				{
					throw new Exception($"The '{condition.FieldName}' condition is not valid as there is no Error XPath configured for the specified data type.");
				}

				return errorXPath;
			}

			// Reached when the name matches no field and is not "Error XPath", for example after a
			// field was removed from the configuration.
			throw new Exception($"The field {condition.FieldName} used in the condition is no longer a valid field.");
		}

		/// <summary>
		/// Example: A Equal "x" with operator And, then B GreaterThan 5, gives "[a='x' and b &gt;
		/// 5]"; the last condition's operator is never written. An empty list gives an empty
		/// string, so callers can append the result unconditionally.
		/// </summary>
		public string BuildConditionsXPath(List<Condition> conditions, List<Field> fields, string errorXPath)
		{
			if (conditions.Count > 0)
			{
				var lastCondition = conditions.Last();

				var build = new StringBuilder();
				build.Append("[");

				foreach (var condition in conditions)
				{
					var conditionField = GetConditionFieldXPath(condition, fields, errorXPath);

					var conditionXPath = BuildConditionXPath(conditionField, condition);
					build.Append(conditionXPath);

					// This is a reference comparison, so if the last Condition instance also
					// appears earlier in the list, that earlier occurrence gets no operator
					// either.
					if (condition != lastCondition)
					{
						// Writes the enum member name in lower case, so member names must spell
						// valid XPath operators.
						build.Append(" " + condition.Operator.ToString().ToLower() + " ");
					}
				}
				build.Append("]");

				return build.ToString();
			}

			return string.Empty;
		}

		/// <summary>
		/// Text functions quote Value through ToXPathLiteral, while numeric and string-length
		/// comparisons insert Value unquoted, so it must already be valid XPath number text; for
		/// example, GreaterThan with 10 on "Amount" gives "Amount &gt; 10".
		/// </summary>
		private string BuildConditionXPath(string fieldXPath, Condition condition)
		{
			switch (condition.Function)
			{
				case Function.Contains:
					return $"contains({fieldXPath}, {ToXPathLiteral(Convert.ToString(condition.Value))})";
				case Function.Equal:
					return $"{fieldXPath}={ToXPathLiteral(Convert.ToString(condition.Value))}";
				case Function.GreaterThan:
					return $"{fieldXPath} > {condition.Value}";
				case Function.GreaterThanOrEqualTo:
					return $"{fieldXPath} >= {condition.Value}";
				case Function.LessThan:
					return $"{fieldXPath} < {condition.Value}";
				case Function.LessThanOrEqualTo:
					return $"{fieldXPath} <= {condition.Value}";
				case Function.NotContains:
					return $"not(contains({fieldXPath}, {ToXPathLiteral(Convert.ToString(condition.Value))}))";
				case Function.NotEqual:
					return $"{fieldXPath} != {ToXPathLiteral(Convert.ToString(condition.Value))}";
				case Function.NotStartsWith:
					return $"not(starts-with({fieldXPath}, {ToXPathLiteral(Convert.ToString(condition.Value))}))";
				case Function.StartsWith:
					return $"starts-with({fieldXPath}, {ToXPathLiteral(Convert.ToString(condition.Value))})";
				case Function.StringLengthGreaterThan:
					return $"string-length({fieldXPath}) > {condition.Value}";
				case Function.StringLengthGreaterThanOrEqualTo:
					return $"string-length({fieldXPath}) >= {condition.Value}";
				case Function.StringLengthLessThan:
					return $"string-length({fieldXPath}) < {condition.Value}";
				case Function.StringLengthLessThanOrEqualTo:
					return $"string-length({fieldXPath}) <= {condition.Value}";
				default:
					throw new Exception("Unsupported Function");
			}
		}

		/// <summary>
		/// Chooses the quoting form: no single quote gives 'v', and a single quote but no double
		/// quote gives "v". Both kinds use concat; for example, O'Brien "x" becomes
		/// concat('O',"'",'Brien "x"'). Null becomes ''.
		/// </summary>
		private static string ToXPathLiteral(string value)
		{
			value = value ?? string.Empty;
			if (!value.Contains("'"))
			{
				return "'" + value + "'";
			}
			if (!value.Contains("\""))
			{
				return "\"" + value + "\"";
			}
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Builds a new service on each call. With count 1, "Invoices" becomes "Invoice"; with
		/// count 3 (or 0), "Invoice" becomes "Invoices". A word already in the right form is
		/// returned unchanged.
		/// </summary>
		public static string PluralizeDataTypeName(string dataType, int count)
		{
			// English rules, as the pluralization service supports no other culture.
			PluralizationService service = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));

			if (service.IsPlural(dataType) && count == 1)
			{
				return service.Singularize(dataType);
			}
			else if (service.IsSingular(dataType) && count != 1)
			{
				return service.Pluralize(dataType);
			}

			return dataType;
		}
	}
}
