namespace Quaberia.Documents.Excel
{
    // Ignore Spelling: xml

    /// <summary>
    /// Common consts.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// Group name.
        /// </summary>
        internal const string SystemName = "Excel";

        /// <summary>
        /// Help links.
        /// </summary>
        internal static class HelpLink
        {
            /// <summary>
            /// The Excel repeater task.
            /// </summary>
            internal const string ExcelRepeaterTask = "excel/excel-repeater.html";

            /// <summary>
            /// The Excel to csv task.
            /// </summary>
            internal const string ExcelToCsvTask = "excel/excel-to-csv.html";

            /// <summary>
            /// The Excel to XML task.
            /// </summary>
            internal const string ExcelToXmlTask = "excel/excel-to-xml.html";
        }

        /// <summary>
        /// Tasks.
        /// </summary>
        internal static class Task
        {

            /// <summary>
            /// Excel repeater task.
            /// </summary>
            internal const string ExcelRepeaterTask = "Excel Repeater";

            /// <summary>
            /// Excel to CSV task.
            /// </summary>
            internal const string ExcelToCsvTask = "Excel To CSV";

            /// <summary>
            /// Excel to XML task.
            /// </summary>
            internal const string ExcelToXmlTask = "Excel To XML";

            /// <summary>
            /// Excel worksheet repeater task.
            /// </summary>
            internal const string ExcelWorksheetRepeater = "Excel Worksheet Repeater";
        }
    }
}
