/*
 * Declares option sets for the XML tasks: match direction, which side of a contains test holds the
 * other, value comparison operators, how split output files are named, and which XPath result is
 * reported.
 */
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using System.Xml.XPath;

namespace Quaberia.Documents.XML
{
    public enum MatchTypeEnum
    {
        From,
        To
    }

    public enum ContainsMatchTypeEnum
    {
        MappingContainsValue,
        ValueContainsMapping
    }

    public enum ValueMatchTypeEnum
    {
        Exists,
        NotExists,
        Equals,
        Contains,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo
    }

    public enum XmlSplitOutputFileNameFormatEnum
    {
        Number,
        Timestamp
    }

    public enum XPathSearchTypeEnum
    {
        First,
        Last,
        Count,
        Sum
    }
}
