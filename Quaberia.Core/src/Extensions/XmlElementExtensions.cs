using System.Xml;

namespace Quaberia.Core.Extensions
{
    /// <summary>
    /// Extensions for retrieving information from XmlElement[] array properties
    /// </summary>
    public static class XmlElementExtensions
    {
        /// <summary>
        /// Finds a value on a string using it's key name
        /// </summary>
        /// <param name="xmlElements">An xml element array</param>
        /// <param name="key">The key of the value to find</param>
        /// <returns>The value, or if null then the inner xml text will be returned</returns>
        public static string Search(this XmlElement[] xmlElements, string key)
        {
            string value = string.Empty;
            foreach (XmlElement element in xmlElements)
            {
                // Matches only elements with the literal "sf:" prefix on the key. The comparison
                // is case-sensitive.
                if (element.Name == string.Format("sf:{0}", key))
                {
                    // For XmlElement, Value is always null, so InnerText is what is returned in
                    // practice.
                    value = element.Value ?? element.InnerText;
                    break;
                }
            }
            return value;
        }
    }
}
