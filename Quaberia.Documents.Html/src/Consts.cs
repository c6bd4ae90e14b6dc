/*
 * Groups compile-time string constants for the HTML connector into nested static classes by role:
 * the connector name, a category, a help link, setting labels with descriptions, and a task name.
 * Because they are const, they can serve as attribute arguments.
 */
namespace Quaberia.Documents.Html
{
    public static class Consts
    {
        #region Members

        public const string ConnectorName = "HTML";

        #endregion Members

        #region Quaberia

        public static class Category
        {
            public const string TransformSettings = "Transform Settings";
        }

        /// <summary>
        /// Internal, so the help link path is visible only inside this assembly. The path has no
        /// scheme or host.
        /// </summary>
        internal static class HelpLink
        {
            #region Html

            internal const string HtmlToXml = "html/html-to-xml.html";

            #endregion Html
        }

        public static class Setting
        {
            #region HtmlToXml

            /// <summary>
            /// Each setting label is followed by its matching Description constant.
            /// </summary>
            public const string HtmlToXmlInputFile = "Input File";
            public const string HtmlToXmlInputFileDescription = "The source HTML file.";

            public const string HtmlToXmlOutputFile = "Output File";
            public const string HtmlToXmlOutputFileDescription = "The destination XML file.";

            public const string HtmlToXmlXsltFile = "XSLT File";
            public const string HtmlToXmlXsltFileDescription = "The XSLT file to transform the HTML with (optional).";

            public const string HtmlToXmlParameters = "Parameters";
            public const string HtmlToXmlParametersDescription = "Input parameters to use within the XSLT.";

            #endregion HtmlToXml
        }

        public static class Task
        {
            #region HtmlToXml

            /// <summary>
            /// Also assigned as the default Name in the HtmlToXml constructor.
            /// </summary>
            public const string HtmlToXml = "HTML to XML";

            #endregion HtmlToXml
        }

        #endregion Quaberia
    }
}
