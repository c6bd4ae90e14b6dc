#region using

using System;
using System.ComponentModel;

using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.CRM.MagneticHQ.Settings {

    /// <summary>
    /// One search condition. ToString renders it as three repeated array-style query parameters, so
    /// several filters can be joined into one query string.
    /// </summary>
    [Serializable()]
    public class Filter {

        #region Public Properties

        [DisplayName("Search Field"), Description("The field you're looking to filter on.")]
        public QuaberiaObject SearchField { get; set; }
        [DisplayName("Search Operator"), Description("The operator for your filter, e.g Equals.")]
        public OperatorEnum SearchOperator { get; set; }
        [DisplayName("Literal Value"), Description("Provide either a literal or non literal value for your filter.")]
        public bool LiteralValue { get; set; }
        [DisplayName("Search Value"), Description("The value of the field you're filtering on.")]
        public QuaberiaObject SearchValue { get; set; }

        #endregion

        #region Constructor

        public Filter() {
            // Both operands start as non-null objects of the default type, so ToString always has
            // something to convert.
            this.SearchField = new QuaberiaObject(default(QuaberiaObjectType));
            this.SearchOperator = OperatorEnum.Equals;
            this.LiteralValue = false;
            this.SearchValue = new QuaberiaObject(default(QuaberiaObjectType));
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Converts a Filter into a URL compatible format, based on the OperatorEnum.
        /// </summary>
        /// <returns>Returns a URL concatenation of form values for the filter object.</returns>
        public override string ToString() {
            // {0} appears on both sides of the value. It is a single quote unless LiteralValue is
            // true, in which case it is empty. For example, abc becomes 'abc' or stays abc.
            string format = "{0}{1}{0}";
            // Uses QuaberiaObject's string conversion. SearchValue, by contrast, goes through
            // Convert.ToString and therefore its ToString. Both are percent-encoded.
            string field = Uri.EscapeDataString((string)this.SearchField ?? string.Empty);
            string value = string.Format(format, LiteralValue ? string.Empty : "'", Uri.EscapeDataString(Convert.ToString((object)SearchValue) ?? string.Empty));

            // For example, field name, Equals and value abc give
            // &searchField[]=name&searchOperator[]=%3D&searchValue[]='abc'.
            return string.Format("&searchField[]={0}&searchOperator[]={1}&searchValue[]={2}", field, GetOperatorDescription(SearchOperator), value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Define HTML search operators for url parameter encoding.
        /// </summary>
        /// <param name="value">An OperatorEnum that represents the operator to be encoded.</param>
        /// <returns>Returns an encoded operator as a string.</returns>
        public string GetOperatorDescription(OperatorEnum value) {
            // These are percent-encoded operators: %3D is =, %3E is >, %3C is <, and the
            // two-symbol forms are >= and <=. Any other member yields an empty operator.
            switch (value) {
                case OperatorEnum.Equals:
                    return "%3D";
                case OperatorEnum.GreaterThan:
                    return "%3E";
                case OperatorEnum.LessThan:
                    return "%3C";
                case OperatorEnum.GreaterThanOrEqualTo:
                    return "%3E%3D";
                case OperatorEnum.LessThanOrEqualTo:
                    return "%3C%3D";
                default:
                    return string.Empty;
            }
        }

        #endregion

    }

}
