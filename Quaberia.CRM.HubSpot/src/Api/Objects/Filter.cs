/*
 * Represents one search filter condition that is serialized to JSON and grouped for a property
 * editor. Validate checks that the filled fields suit the chosen operator. ToString runs Validate
 * first, so an invalid filter is shown as an error message, not as a condition. Values is
 * lowercased on every read, and this affects JSON output as well as display.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.Core.TypeConverters;

namespace Quaberia.CRM.HubSpot.Api.Objects;

public class Filter
{
	[JsonProperty("propertyName")]
	[Category("Filter Settings")]
	[DisplayName("Property Name")]
	public string PropertyName { get; set; }

	[JsonProperty("operator")]
	[Category("Filter Settings")]
	public FilterOperatorEnum Operator { get; set; }

	[JsonProperty("value")]
	[Category("Filter Settings")]
	public string Value { get; set; }

	private string[] _values;
	[JsonProperty("values")]
	[Category("Filter Settings")]
	[TypeConverter(typeof(ListConverter<string>))]
	public string[] Values
	{
		get
		{
			// Lowercases each entry on every read and keeps nulls: ['Open', null] comes back as
			// ['open', null], while the stored array is left as it was. Each read allocates a new
			// array.
			return _values?.Select(v => v?.ToLower()).ToArray();
		}
		set
		{
			_values = value;
		}
	}

	/// <summary>
	/// Newtonsoft calls ShouldSerializeValues by naming convention, so a null or empty Values is
	/// left out of the JSON. Validate uses it to mean "Values has entries".
	/// </summary>
	public bool ShouldSerializeValues() => Values != null && Values.Length > 0;

	[JsonProperty("highValue")]
	[Category("Filter Settings")]
	[DisplayName("High Value")]
	public string HighValue { get; set; }


	public Filter()
	{
		Operator = FilterOperatorEnum.EQ;
	}

	/// <summary>
	/// The checks run in order, and the first failure is returned. The final else covers EQ and
	/// every operator not handled above, and it requires Value alone.
	/// </summary>
	public (bool IsValid, string ErrorMessage) Validate()
	{
		if(string.IsNullOrEmpty(PropertyName))
			return (false, $"Property Name must be specified");

		if(Operator == FilterOperatorEnum.HAS_PROPERTY || Operator == FilterOperatorEnum.NOT_HAS_PROPERTY)
		{
			if(!string.IsNullOrEmpty(Value) || !string.IsNullOrEmpty(HighValue) || ShouldSerializeValues())
				return (false, $"Value, Values and High Value must be left blank when using the {Operator} operator");
		}
		else if(Operator == FilterOperatorEnum.BETWEEN)
		{
			if(string.IsNullOrEmpty(Value) || string.IsNullOrEmpty(HighValue))
				return (false, $"Value and High Value must be specified when using the {Operator} operator");

			// Both bounds must parse as float: Value '10' with HighValue '20.5' passes, while
			// 'ten' fails. Parsing uses the current culture.
			if(!float.TryParse(Value, out float useless) || !float.TryParse(HighValue, out useless))
				return (false, $"Value and High Value must be valid numbers when using the {Operator} operator");

			if(ShouldSerializeValues())
				return (false, $"Values must be left blank when using the {Operator} operator");
		}
		else if(Operator == FilterOperatorEnum.IN || Operator == FilterOperatorEnum.NOT_IN)
		{
			if(!ShouldSerializeValues())
				return (false, $"Values must be specified when using the {Operator} operator");

			if(!string.IsNullOrEmpty(Value) || !string.IsNullOrEmpty(HighValue))
				return (false, $"Value and High Value must be left blank when using the {Operator} operator");
		}
		else
		{
			if(string.IsNullOrEmpty(Value))
				return (false, $"Value must be specified when using the {Operator} operator");

			if(ShouldSerializeValues() || !string.IsNullOrEmpty(HighValue))
				return (false, $"Values and High Value must be left blank when using the {Operator} operator");

			//Make sure if we're doing a numerical comparison that the values are numbers
			if(Operator == FilterOperatorEnum.GTE
			|| Operator == FilterOperatorEnum.GT
			|| Operator == FilterOperatorEnum.LTE
			|| Operator == FilterOperatorEnum.LT)
			{
				if(!float.TryParse(Value, out float useless))
					return (false, $"Value must be a valid number when using the {Operator} operator");
			}
		}

		return (true, string.Empty);
	}

	public override string ToString()
	{
		var (isValid, error) = Validate();

		if(!isValid)
			return $"ERROR: {error}";

		// Example: BETWEEN on amount with 10 and 20 gives 'amount BETWEEN 10 and 20', while
		// HAS_PROPERTY puts the operator first, as in 'HAS_PROPERTY email'.
		switch(Operator)
		{
			case FilterOperatorEnum.BETWEEN:
				return $"{PropertyName} {Operator} {Value} and {HighValue}";

			case FilterOperatorEnum.IN:
			case FilterOperatorEnum.NOT_IN:
				if(Values != null)
					return $"{PropertyName} {Operator} {string.Join(", ", Values)}";
				else
					return $"{PropertyName} {Operator} {Value}";

			case FilterOperatorEnum.HAS_PROPERTY:
			case FilterOperatorEnum.NOT_HAS_PROPERTY:
				return $"{Operator} {PropertyName}";

			default:
				return $"{PropertyName} {Operator} {Value}";
		}
	}
}
