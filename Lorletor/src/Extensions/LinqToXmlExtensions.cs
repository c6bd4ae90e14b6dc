/*
 * Null-tolerant readers for LINQ to XML. Each one returns a fallback instead of throwing when a
 * descendant element or an attribute is missing. The boolean readers send attribute text through a
 * private parser that accepts 0, 1, false and true.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Lorletor.Extensions
{
    public static class LinqToXmlExtensions
    {
        /// <summary>
        /// Returns null both when no descendant has the name and when several do, so two matching
        /// descendants give null rather than the first one.
        /// </summary>
        public static string GetPossibleDescendantValue(this XElement xelement, string descendantNodeName)
        {
            var descendants = xelement.Descendants(descendantNodeName);
            return descendants.Count() == 1
                ? descendants.First().Value
                : null;
        }

        public static string GetPossibleValue(this XAttribute xattribute)
        {
            return xattribute.GetPossibleValue(null);
        }
        public static string GetPossibleValue(this XAttribute xattribute, string defaultValue)
        {
            return xattribute != null ? xattribute.Value : defaultValue;
        }

        public static bool GetPossibleBooleanValue(this XAttribute xattribute)
        {
            return xattribute.GetPossibleBooleanValue(false);
        }
        public static bool GetPossibleBooleanValue(this XAttribute xattribute, bool defaultValue)
        {
            // A present attribute with unrecognised text yields false, not defaultValue. For
            // example, defaultValue true with attribute text "yes" returns false.
            return xattribute != null ? ParseXmlBoolean(xattribute.Value) : defaultValue;
        }

        private static bool ParseXmlBoolean(string xmlBoolean)
        {
            // Matching is case-sensitive, so "True" falls to the default branch and gives false.
            switch (xmlBoolean)
            {
                case "0":
                case "false":
                    return false;
                case "1":
                case "true":
                    return true;
                default:
                    return false;
            }
        }
    }
}
