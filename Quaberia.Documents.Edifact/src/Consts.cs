/*
 * Holds the fixed strings shared by the two EDIFACT D96A conversion tasks. These are the connector
 * name used in their System attributes, help page paths, the descriptions and display name shown
 * for task settings, and the task names.
 */
namespace Quaberia.Documents.Edifact
{
    public static class Consts
    {
        public const string ConnectorName = "EDIFACT D96A";

        public static class HelpLink
        {
            public const string EdifactToXml = "edifact-d96a/edifact-d96a-to-xml.html";
            public const string XmlToEdifact = "edifact-d96a/xml-to-edifact-d96a.html";
        }

        public static class Setting
        {
            public const string EdifactToXmlInputFileDescription = "The source EDIFACT D96A file.";
            public const string EdifactToXmlOutputFileDescription = "The destination XML file.";
            public const string XmlToEdifactInputFileDescription = "The source XML file.";
            public const string XmlToEdifactOutputFileDescription = "The destination EDIFACT D96A file.";
            public const string XmlToEdifactValidateInput = "Validate Input";
            public const string XmlToEdifactValidateInputDescription = "Set to true to validate the data provided as the input.";
        }

        /// <summary>
        /// Each task name is used twice, as the Task attribute title and as the Name set in that
        /// task's constructor, so one edit changes both.
        /// </summary>
        public static class Task
        {
            public const string EdifactToXml = "EDIFACT D96A to XML";
            public const string XmlToEdifact = "XML to EDIFACT D96A";
        }
    }
}
