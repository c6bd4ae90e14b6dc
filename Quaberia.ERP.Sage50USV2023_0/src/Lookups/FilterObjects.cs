using Quaberia.ERP.Sage50USV2023_0.Objects;
using System;
using System.Collections.Generic;
using Sage.Peachtree.API.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    /// <summary>
    /// Represents an individual filter.
    /// </summary>
    public class FieldFilter
    {
        /// <summary>
        /// Validate uses these messages, and ToFilterExpression throws them when a filter is
        /// invalid.
        /// </summary>
        private const string NoPropertyError = "A field name must be specified.";
        private const string FieldValueError = "Invalid filter on the '{0}' field. Cannot use the value of another field with the {1} operator.";

        /// <summary>
        /// The property or field that you want to filter on.
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// The type of filter you want to apply.
        /// </summary>
        public OperatorEnum Operator { get; set; }

        /// <summary>
        /// The value of the comparison. This could be a constant or the value of another property/field.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Indicates whether the <see cref="Value"/> argument is a property/field name, or just a string constant.
        /// </summary>
        public bool ValueIsProperty { get; set; }

        /// <summary>
        /// Creates a new <see cref="FieldFilter"/>.
        /// </summary>
        public FieldFilter()
        {
            Property = string.Empty;
            Operator = OperatorEnum.Equal;
            Value = string.Empty;
            ValueIsProperty = false;
        }


        /// <summary>
        /// Creates the Sage filter expression that represents this FilterItem.
        /// </summary>
        /// <param name="dataType">The Sage data type that this filter will apply to, e.g. <see cref="Sage.Peachtree.API.Account"/>.</param>
        /// <returns>A <see cref="FilterExpression"/> that can be used with the data type's list filtering, e.g. <see cref="LoadModifiers"/>.</returns>
        public FilterExpression ToFilterExpression(Type dataType)
        {
            // Checks the filter first, so Sage never receives an expression with a missing
            // property.
            string validationMessage;
            if (!Validate(out validationMessage))
            {
                throw new System.Exception(validationMessage);
            }
            Sage.Peachtree.API.Collections.Generic.PropertyFilterExpression propertyExpression = FilterExpression.Property(string.Format("{0}.{1}", dataType.Name, Property));
            FilterExpression valueExpression;
            if (ValueIsProperty)
            {
                // Value holds a field name here, and it gets the same TypeName prefix as Property.
                valueExpression = FilterExpression.Property(string.Format("{0}.{1}", dataType.Name, Value));
            }
            else
            {
                valueExpression = FilterExpression.Constant(Value);
            }

            FilterExpression result;
            // An unknown operator is treated as Equal.
            switch (Operator)
            {
                case OperatorEnum.Equal:
                    result = FilterExpression.Equal(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.NotEqual:
                    result = FilterExpression.NotEqual(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.GreaterThan:
                    result = FilterExpression.GreaterThan(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.GreaterThanOrEqual:
                    result = FilterExpression.GreaterThanOrEqual(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.LessThan:
                    result = FilterExpression.LessThan(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.LessThanOrEqual:
                    result = FilterExpression.LessThanOrEqual(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.Contains:
                    // The text operators always compare against the text form of Value. Validate
                    // rejects them when Value names a field.
                    result = FilterExpression.Contains(propertyExpression, FilterExpression.StringConstant(Value.ToString()));
                    break;
                case OperatorEnum.StartsWith:
                    result = FilterExpression.BeginsWith(propertyExpression, FilterExpression.StringConstant(Value.ToString()));
                    break;
                case OperatorEnum.EndsWith:
                    result = FilterExpression.EndsWith(propertyExpression, FilterExpression.StringConstant(Value.ToString()));
                    break;
                default:
                    result = FilterExpression.Equal(propertyExpression, valueExpression);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Performs basic validation on this FilterItem. 
        /// </summary>
        /// <returns>True if the item is valid, otherwise false.</returns>
        ///<param name="validationMessage">If the item is not valid, this message explains the problem.</param>
        public bool Validate(out string validationMessage)
        {
            var valid = false;
            validationMessage = string.Empty;
            if (string.IsNullOrEmpty(Property))
            {
                validationMessage = NoPropertyError;
            }
            else
            {
                //You can't use the value of a Sage field with these operators
                if (ValueIsProperty && (Operator == OperatorEnum.Contains || Operator == OperatorEnum.StartsWith || Operator == OperatorEnum.EndsWith))
                {
                    validationMessage = string.Format(FieldValueError, Property, Operator);
                }
                else
                {
                    valid = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns a text representation of this item.
        /// </summary>
        /// <returns>A text representation of this item.</returns>
        public override string ToString()
        {
            var filter = string.Empty;
            switch (Operator)
            {
                case OperatorEnum.Equal:
                    filter = "=";
                    break;
                case OperatorEnum.NotEqual:
                    filter = "!=";
                    break;
                case OperatorEnum.GreaterThan:
                    filter = ">";
                    break;
                case OperatorEnum.GreaterThanOrEqual:
                    filter = ">=";
                    break;
                case OperatorEnum.LessThan:
                    filter = "<";
                    break;
                case OperatorEnum.LessThanOrEqual:
                    filter = "<=";
                    break;
                case OperatorEnum.Contains:
                    filter = "contains";
                    break;
                case OperatorEnum.StartsWith:
                    filter = "starts with";
                    break;
                case OperatorEnum.EndsWith:
                    filter = "ends with";
                    break;
                default:
                    filter = "=";
                    break;
            }

            // Only constant strings are quoted, e.g. Name = 'Smith', while Qty > 5 and field names
            // stay bare. Value must not be null.
            var isStringValue = !ValueIsProperty && Value.GetType() == typeof(string);
            return string.Format("{0} {1} {2}{3}{2}", Property, filter, isStringValue ? "'" : string.Empty, Value.ToString());
        }
    }

    /// <summary>
    /// Encapsulates an ordered collection of <see cref="FieldFilter"/> objects that together filter
    /// on some property/field.
    /// </summary>
    /// <remarks>
    /// You must set <see cref="FilterType" /> to add one or more filters. E.g. if you have added two <see cref="FieldFilter"/> with the same property/field.
    /// </remarks>
    public class FieldFilterList
    {

        /// <summary>
        /// Gets or sets the list of  filters
        /// </summary>
        public List<FieldFilter> Filters { get; set; }


        /// <summary>
        /// Gets or sets the filter type for each comparison, i.E. And, Or.
        /// </summary>
        public FilterTypeEnum FilterType { get; set; }

        /// <summary>
        /// Create a new <see cref="FieldFilterList"/>.
        /// </summary>
        public FieldFilterList()
        {
            Filters = new List<FieldFilter>();
            FilterType = FilterTypeEnum.And;
        }

        /// <summary>
        /// Creates the Sage filter expression that represents this FilterItem.
        /// </summary>
        /// <param name="recordType">The Sage data type that this filter will apply to, e.g. <see cref="Sage.Peachtree.API.Account"/>.</param>
        /// <returns>A <see cref="FilterExpression"/> that can be used with the data type's list filtering, e.g. <see cref="LoadModifiers"/>.</returns>
        public FilterExpression ToFilterExpression(Type recordType)
        {
            // Throws on an empty list. EntityLookup.FromFields checks Count first.
            if (Filters.Count == 0)
            {
                throw new System.Exception("There must be at least one filter.");
            }
            var result = Filters[0].ToFilterExpression(recordType);

            // Combines the filters left to right, so three filters become ((a op b) op c). A
            // FilterType other than And or Or drops every filter after the first.
            for (var i = 1; i < Filters.Count; i++)
            {
                switch (FilterType)
                {
                    case FilterTypeEnum.And:
                        result = FilterExpression.AndAlso(result, Filters[i].ToFilterExpression(recordType));
                        break;
                    case FilterTypeEnum.Or:
                        result = FilterExpression.OrElse(result, Filters[i].ToFilterExpression(recordType));
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a text representation of this item.
        /// </summary>
        /// <returns>A text representation of this item.</returns>
        public override string ToString()
        {
            // E.g. "1 Filter" or "2 Filters".
            return string.Format("{0} Filter{1}", Filters.Count, Filters.Count != 1 ? "s" : string.Empty);
        }
    }
}
