using System;
using System.Linq;
using System.Xml.Linq;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    public static class XElementExtensions
    {
        public static bool? GetBool(this XElement element, string elementName)
        {
            bool? value = null;
            // Returns null when the element is null, the child is missing or its text is empty, or
            // when parsing fails.
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value)) 
            {
                if (bool.TryParse(element.Element(elementName).Value, out var result))
                {
                    value = result;
                }
            }
            return value;
        }

        public static DateTime? GetDateTime(this XElement element, string elementName)
        {
            DateTime? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value))
            {
                // The culture-dependent parse is tried first; the fixed en-US MM/dd/yyyy form is
                // the fallback, so "03/04/2024" becomes March 4 only if the first parse fails.
                if (DateTime.TryParse(element.Element(elementName).Value, out var result) || DateTime.TryParseExact(element.Element(elementName).Value, "MM/dd/yyyy", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out result))
                {
                    value = result;
                }
            }
            return value;
        }
        
        public static decimal? GetDecimal(this XElement element, string elementName)
        {
            decimal? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value))
            {
                // Parsing uses the current culture, so a decimal separator that culture does not
                // use makes this return null.
                if (decimal.TryParse(element.Element(elementName).Value, out var result))
                {
                    value = result;
                }
            }
            return value;
        }
        
        public static int? GetInt(this XElement element, string elementName)
        {
            int? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value)) 
            {
                if (int.TryParse(element.Element(elementName).Value, out var result))
                {
                    value = result;
                }
            }
            return value;
        }
        
        public static string GetString(this XElement element, string elementName)
        {
            // Unlike the typed readers, an empty child yields an empty string, not null.
            return element?.Element(elementName)?.Value;
        }

        /// <summary>
        /// Returns the named child, creating it when missing; an existing value is never
        /// overwritten, only filled when empty.
        /// </summary>
        public static XElement CheckElement(this XElement element, string name, string value, bool addBeforeFirstElement = false)
        {
            var newElement = element.Element(name);
            if (newElement == null)
            {
                newElement = new XElement(name);
                if (addBeforeFirstElement)
                {
                    // First() throws when the element has no children, so addBeforeFirstElement
                    // needs at least one existing child.
                    element.Elements().First().AddBeforeSelf(newElement);
                }
                else
                {
                    element.Add(newElement);
                }
            }
            if (string.IsNullOrEmpty(newElement.Value) && !string.IsNullOrEmpty(value))
            {
                newElement.Value = value;
            }

            return newElement;
        }
    }
}
