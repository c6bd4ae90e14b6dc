using System;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Lookups
{
    /// <summary>
    /// Defines a single filter with specific rules applied.
    /// </summary>
    public class FieldFilter
    {
        private const string NoPropertyError = "A field name must be specified.";
        private const string FieldValueError = "Invalid filter on the '{0}' field. Cannot use the value of another field with the {1} operator.";

        /// <summary>
        /// The Sage field object being used to filter the data.
        /// </summary>
        public string Property { get; set; }
        /// <summary>
        /// The rule that applies to the <see cref="P:FieldFilter.Value"/>
        /// </summary>
        public OperatorEnum Operator { get; set; }
        /// <summary>
        /// The value object to use to filter the <see cref="P:FieldFilter.Property"/>
        /// </summary>
        public Object Value { get; set; }
        /// <summary>
        /// True if the <see cref="P:FieldFilter.Value"/> is the name of another field rather than a constant.
        /// </summary>
        public Boolean ValueIsProperty { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="Quaberia.ERP.Sage50US.Lookups.FieldFilter"/> class.
        /// </summary>
        public FieldFilter()
        {
            // Defaults to an equality test against an empty string on no field, which fails
            // validation until Property is set.
            this.Property = string.Empty;
            this.Operator = OperatorEnum.Equal;
            this.Value = string.Empty;
            this.ValueIsProperty = false;
        }

        /// <summary>
        /// Converts this <see cref="T:Quaberia.ERP.Sage50US.Lookups.FieldFilter"/> to a <see cref="FilterExpression"/> that can be applied with Sage.
        /// </summary>
        /// <param name="dataType">The type of object being used for the filter expression</param>
        /// <returns></returns>
        public FilterExpression ToFilterExpression(Type dataType)
        {
            string validationMessage;

            // validate the filter
            if (!Validate(out validationMessage))
            {
                // do not use typeof(dataType) so that we can avoid specifically calling out everytime
                // this logic is being used for higher-level objects such as Customers which include a
                // Parent Customer

                throw new Exception(validationMessage);
            }

            FilterExpression filterExpression;

            // The property path is prefixed with the runtime type name, e.g. typeof(Customer) with
            // Property "Name" gives "Customer.Name".
            PropertyFilterExpression propertyExpression = FilterExpression.Property($"{dataType.Name}.{this.Property}");
            FilterExpression valueExpression;

            if (this.ValueIsProperty)
            {
                // When ValueIsProperty is set, Value names a field of the same entity type and is
                // compared column to column.
                valueExpression = FilterExpression.Property($"{dataType.Name}.{this.Value}");
            }
            else
            {
                // Value is passed through as its own type, so it must be one Sage can compare with
                // the property.
                valueExpression = FilterExpression.Constant(this.Value);
            }

            switch (this.Operator)
            {
                case OperatorEnum.Equal:
                    filterExpression = FilterExpression.Equal(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.NotEqual:
                    filterExpression = FilterExpression.NotEqual(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.GreaterThan:
                    filterExpression = FilterExpression.GreaterThan(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.GreaterThanOrEqual:
                    filterExpression = FilterExpression.GreaterThanOrEqual(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.LessThan:
                    filterExpression = FilterExpression.LessThan(propertyExpression, valueExpression);
                    break;
                case OperatorEnum.LessThanOrEqual:
                    filterExpression = FilterExpression.LessThanOrEqual(propertyExpression, valueExpression);
                    break;
                // The string operators always turn Value into a string constant, which is why
                // validation rejects ValueIsProperty for them.
                case OperatorEnum.Contains:
                    // A null Value throws NullReferenceException here.
                    filterExpression = FilterExpression.Contains(propertyExpression, FilterExpression.StringConstant(this.Value.ToString()));
                    break;
                case OperatorEnum.StartsWith:
                    filterExpression = FilterExpression.BeginsWith(propertyExpression, FilterExpression.StringConstant(this.Value.ToString()));
                    break;
                case OperatorEnum.EndsWith:
                    filterExpression = FilterExpression.EndsWith(propertyExpression, FilterExpression.StringConstant(this.Value.ToString()));
                    break;
                // An operator outside the listed ones falls back to equality.
                default:
                    filterExpression = FilterExpression.Equal(propertyExpression, valueExpression);
                    break;
            }

            return filterExpression;
        }

        /// <summary>
        /// Validates the filter details to ensure both the filter property is specified and 
        /// value operators and comparison objects are valid.
        /// </summary>
        /// <param name="validationMessage">User-friendly message to help resolve any validation error issues.</param>
        /// <returns></returns>
        public bool Validate(out string validationMessage)
        {
            bool validated = false;
            validationMessage = string.Empty;

            // Empty Property is checked first, so that message wins when both rules fail.
            if (string.IsNullOrEmpty(this.Property))
            {
                validationMessage = FieldFilter.NoPropertyError;
            }
            else if (this.ValueIsProperty && (
                         this.Operator == OperatorEnum.Contains
                         || this.Operator == OperatorEnum.StartsWith
                         || this.Operator == OperatorEnum.EndsWith
                     )
                    )

            {
                // Fills the message with the field name and the operator enum name, e.g.
                // "Contains".
                validationMessage = string.Format(FieldFilter.FieldValueError, Property, Operator);
            }
            else
            {
                validated = true;
            }

            return validated;
        }

        /// <summary>
        /// Helper function to provide clarity into this filter design construct
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string behavior = string.Empty;
            switch (this.Operator)
            {
                case OperatorEnum.Equal:
                    behavior = "=";
                    break;
                case OperatorEnum.NotEqual:
                    behavior = "!=";
                    break;
                case OperatorEnum.GreaterThan:
                    behavior = ">";
                    break;
                case OperatorEnum.GreaterThanOrEqual:
                    behavior = ">=";
                    break;
                case OperatorEnum.LessThan:
                    behavior = "<";
                    break;
                case OperatorEnum.LessThanOrEqual:
                    behavior = "<=";
                    break;
                case OperatorEnum.Contains:
                    behavior = "contains";
                    break;
                case OperatorEnum.StartsWith:
                    behavior = "starts with";
                    break;
                case OperatorEnum.EndsWith:
                    behavior = "ends with";
                    break;
                default:
                    behavior = "=";
                    break;
            }

            // Only constant string values are quoted, e.g. Name = 'Smith' but Balance > 100, and a
            // field comparison reads ID = Name; a null Value throws here.
            bool quotes = !this.ValueIsProperty && this.Value.GetType() == typeof(string);

            return ($"{this.Property} {behavior} {(quotes ? "'" : string.Empty)}{this.Value}{(quotes ? "'" : string.Empty)}");
        }

    }

}
