/*
 * Names two output file-name formats, Number (0) and Timestamp (1).
 */
namespace Quaberia.XsltFunctions.Mappings.Enums
{
    public enum XmlSplitOutputFileNameFormatEnum
    {
        Number,
        Timestamp
    }
}
