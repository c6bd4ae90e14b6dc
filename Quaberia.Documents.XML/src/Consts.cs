/*
 * Holds the fixed strings that the XML tasks put into their attributes and defaults: the connector
 * name, one display name per task, a display name and description for each setting, the category
 * names that group settings, and a help path per task. Task classes pass these to SystemAttribute,
 * TaskAttribute, HelpLink, Category, DisplayName and Description. Their constructors also copy the
 * task name into Name, so editing a value here changes both what the designer shows and what a
 * task is called by default.
 */
using System;
namespace Quaberia.Documents.XML
{
    /// <summary>
    /// Every member is a const rather than a static readonly field because C# accepts only
    /// compile-time constants as attribute arguments, and most of these values are used exactly
    /// that way.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Given as the second argument of SystemAttribute, after "Files", on each task class, so
        /// that the tasks are grouped under one connector.
        /// </summary>
        public const string ConnectorName = "XML and XSLT";
        /// <summary>
        /// XML Split's record limit per output file: its default, and the value a limit below 1
        /// is set to.
        /// </summary>
        public const int XmlSplitRecordLimit  = 200;
        /// <summary>
        /// Each task name is used twice in the task classes: as the first TaskAttribute argument
        /// and as the value the constructor assigns to Name. Renaming one therefore changes both
        /// the listed task and the default name of new instances. Every entry has a same-named
        /// entry in HelpLink.
        /// </summary>
        public static class Task
        {
            public const string IfXmlContains = "If XML Contains";
            public const string XmlMerge = "XML Merge";
            public const string XmlRepeater = "XML Repeater";
            public const string XmlSelect = "XML Select";
            public const string XmlSplit = "XML Split";
            public const string XmlToCsv = "XML To CSV";
            public const string XsltTransform = "XSLT Transform";
        }
        /// <summary>
        /// Settings come in pairs: the plain constant is a property's DisplayName and the one
        /// ending in Description is its Description text. InputFile and OutputFile are also passed
        /// as the first argument to OpenRead and OpenWrite, and XmlSelectTask passes InputFile
        /// there even for its XmlInput property.
        /// </summary>
        public static class Settings
        {
            public const string InputFile = "Input File";
            public const string InputFileDescription = "The file containing the XML to process";
            public const string InputFiles = "Input Files";
            public const string InputFilesDescription = "The files containing XML files to merge.";
            public const string LogFile = "Log File";
            public const string LogFileDescription = "";
            public const string EnableXsltDebugging = "Enable XSLT Debugging";
            public const string EnableXsltDebuggingDescription = "Allows the XSLT to be debugged via Visual Studio. You must ensure that the 'Enable Just My Code' setting in the Visual Studio options is not checked, load the XSLT file in Visual Studio, and then attach Visual Studio to the Quaberia.exe process. Following which you can place breakpoints in the XSLT file, which will be hit when the Workflow is run.";
            public const string MappingFields = "Mapping Fields";
            public const string MappingFieldsDescription = "The collection of mappings to use for the conversion.";
            public const string MatchValue = "Match Value";
            public const string MatchValueDescription = "The value you are wanting to match against. E.g. 100";
            public const string Namespaces = "Namespaces";
            public const string NamespacesDescription = "Namespaces to use within the XSLT.";
            public const string OutputFile = "Output File";
            public const string OutputFileDescription = "The file to save XML records to";
            public const string OutputCsvFileDescription = "The file to CSV records to";
            public const string OutputFileNameFormat = "Output Files Format";
            public const string OutputFileNameFormatDescription = "For the resulting split files, either append the file number or the current timestamp to each file name.";
            public const string OutputFolder = "Output Folder";
            public const string OutputFolderDescription = "Where the XML documents will be saved to.";
            public const string Parameters = "Parameters";
            public const string ParametersDescription = "Input parameters to use within the XSLT.";
            public const string QuotationCharacters = "Quotation Characters";
            public const string QuotationCharactersDescription = "The delimeter to use for the created CSV file. This is not required, but advised if your data contains special characters such as the character chosen for your separator, this will be defaulted to a \" around each value";
            public const string RecordLimit = "Record Limit";
            public const string RecordLimitDescription = "The maximum number of records per output file.";
            public const string Separator = "Separator";
            public const string SeparatorDescription = "The separator to use between each of the values in the created CSV file. This is required and will be defaulted to a ,";
            public const string XmlInput = "XML Input";
            public const string XmlInputDescription = "File path or XML used to check. E.g. file.xml";
            public const string XsltFile = "XSLT File";
            public const string XsltFileDescription = "The transform file to use.";
            public const string ValueMatchType = "Value Match Type";
            /// <summary>
            /// The example in this text is a member name of ValueMatchTypeEnum, which IfXmlContains
            /// switches on, so the text should follow that enum if its members are renamed.
            /// </summary>
            public const string ValueMatchTypeDescription = "The type of match you want to perform against the XML Input value. E.g. GreaterThanOrEqualTo";
            public const string VariableName = "Variable Name";
            public const string VariableNameDescription = "The name of the variable to read the selected XML value into (optional)";
            public const string XPath = "XPath";
            public const string XPathDescription = "The XPath used to read the value from the XML Input. E.g. /Root/Rows";
            public const string XPathQuery = "XPath Query";
            public const string XPathQueryDescription = "The XPath query to use for the task.";
            public const string XPathSearchType = "XPath Search Type";
            /// <summary>
            /// The example names XPathSearchTypeEnum.Count, which XmlSelectTask turns into the
            /// number of nodes the XPath selects.
            /// </summary>
            public const string XPathSearchTypeDescription = "The type of search you want to perform when reading the value from the XML Input. E.g. Count";
        }

        /// <summary>
        /// Values for the Category attribute, which groups properties in the property grid; the
        /// tasks here use MatchSettings, MergeSettings, RepeaterSettings and XmlSelectSettings.
        /// </summary>
        public static class Categories
        {
            public const string CsvSettings = "CSV Settings";
            public const string MatchSettings = "Match Settings";
            public const string MergeSettings = "Merge Settings";
            public const string RepeaterSettings = "Repeater Settings";
            public const string SplitSettings = "Split Settings";
            public const string XmlSettings = "XML Settings";
            public const string XmlSelectSettings = "XML Select Settings";
            public const string XsltSettings = "XSLT Settings";
        }

        /// <summary>
        /// Relative help paths handed to the HelpLink attribute, keyed by the same member names as
        /// the Task class so that each task finds its own page.
        /// </summary>
        public static class HelpLink
        {
            public const string IfXmlContains = "xml-and-xslt/xml-contains.html";
            public const string XmlMerge = "xml-and-xslt/merge-xml.html";
            public const string XmlRepeater = "xml-and-xslt/xml-repeater.html";
            public const string XmlSelect = "xml-and-xslt/xml-select.html";
            public const string XmlSplit = "xml-and-xslt/xml-split.html";
            public const string XmlToCsv = "xml-and-xslt/xml-to-csv.html";
            public const string XsltTransform = "xml-and-xslt/xslt-transform.html";
        }
    }
}
