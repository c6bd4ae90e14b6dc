using System;
using System.Collections;
using System.Collections.Generic;

namespace Quaberia.Core.Attributes
{

    /// <summary>
    /// An attribute to specify the list of possible default values for an Component's Property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultValuesAttribute : ConnectionPropertyDynamicSourceValues
    {
        private List<string> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultValuesAttribute"/> class.
        /// </summary>
        /// <param name="values">The string value list.</param>
        public DefaultValuesAttribute(string values)
        {
            // The list is created before the empty check, so a null or empty string yields an
            // empty list rather than a null source.
            _values = new List<string>();
            if (!string.IsNullOrEmpty(values))
            {
                // Entries are not trimmed; "A, B" yields "A" and " B", keeping the leading space.
                _values.AddRange(values.Split(','));
            }
        }

        /// <summary>
        /// Determines whether [allow overtype] [the specified control].
        /// </summary>
        /// <returns>true if overtype is allowed; otherwise, false.</returns>
        public override bool AllowOvertype()
        {
            // Overtype is allowed, so a user may enter a value that is not in the default list.
            return true;
        }

        /// <summary>
        /// Gets the possible value list.
        /// </summary>
        /// <returns>The source of the possible values.</returns>
        public override IList GetDataSource()
        {
            // The live list is returned, so a caller that modifies it changes this attribute's
            // values.
            return _values;
        }

        /// <summary>
        /// Gets the display member in the source.
        /// </summary>
        /// <returns>The member name of the possible value to display.</returns>
        public override string GetDisplayMember()
        {
            // The member name "Value" is returned for both display and value, so both bindings use
            // the same member of each entry.
            return "Value";
        }

        /// <summary>
        /// Gets the value member in the source.
        /// </summary>
        /// <returns>The member name of the value to store.</returns>
        public override string GetValueMember()
        {
            return "Value";
        }
    }
}
