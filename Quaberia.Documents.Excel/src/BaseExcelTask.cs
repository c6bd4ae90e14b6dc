using System;
using System.Data.OleDb;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using System.IO;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// Base Excel processing class to be inherited by classes that need an excel connection.
    /// </summary>
    /// <seealso cref="Quaberia.Core.Task" />
    [Serializable]
    [SystemAttribute("Files", Consts.SystemName)]
    public abstract class BaseExcelTask : Task, ILicense
    {
        /// <summary>
        /// Only consulted for non-.xlsx files; .xlsx always uses the ACE 12.0 provider.
        /// </summary>
        public enum MicrosoftDriverEnum
        {
            OleDb4,
            OleDb12
        }

        /// <summary>
        /// The excel file to be processed by the task you're inheriting.
        /// </summary>
        /// <value>The file to use in the execution of the task.</value>
        [DisplayName("Input File")]
        [Description("The absolute or relative file path on the local computer or network to the Excel file you would like to repeat/loop over. See the Quaberia Objects article if you require more information on how the Quaberia Object file value works.")]
        [Category("Excel Settings")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include headers], used by a connection string.
        /// </summary>
        /// <value><c>true</c> if [include headers]; otherwise, <c>false</c>.</value>
        [DisplayName("Include Headers")]
        [Description("Set this to true if the first row of the Excel worksheet contains column names, not data.")]
        [Category("Excel Settings")]
        public bool IncludeHeaders { get; set; }

        /// <summary>
        /// Gets or sets the type of the microsoft driver, used by a connection string.
        /// </summary>
        /// <value>The type of the microsoft driver.</value>
        [DisplayName("Microsoft Driver")]
        [Description("The version of the Microsoft driver to use to access the excel data.")]
        [Category("Excel Settings")]
        public MicrosoftDriverEnum MicrosoftDriver { get; set; }

        /// <summary>
        /// Gets or sets the excel version.
        /// </summary>
        /// <value>The excel version.</value>
        [DisplayName("Excel Version")]
        [Description("The version of the Excel file being accessed. Leave empty to use the default associated with the file extension. Valid entries are in the format: Excel 12.0 Xml")]
        [Category("Excel Settings")]
        public QuaberiaObject ExcelVersion { get; set; }

        public BaseExcelTask()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            IncludeHeaders = true;
            ExcelVersion = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Returns an already opened connection; the caller owns it and must close it.
        /// </summary>
        internal OleDbConnection GetConnection(ILog log, QuaberiaObject input)
        {
            string excelVersion = ExcelVersion;
            string excelPath = InputFile;

            string connectionString = String.Empty;

            // The extension check ignores case, so ".XLSX" also takes this branch.
            if (Path.GetExtension(excelPath).ToLower() == ".xlsx")
            {
                if (String.IsNullOrWhiteSpace(excelVersion)) {
                    // Default Extended Properties version for .xlsx when ExcelVersion is left
                    // blank.
                    excelVersion = "Excel 12.0 Xml";
                }
                // HDR tells the driver whether the first row holds column names; IMEX=1 asks it to
                // read mixed-type columns as text.
                connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties='{1};HDR={2};IMEX=1';";
                connectionString = string.Format(connectionString, excelPath, excelVersion, IncludeHeaders ? "Yes" : "No");
            }
            else
            {
                if (String.IsNullOrWhiteSpace(excelVersion))
                {
                    // Default version for every other extension, such as .xls.
                    excelVersion = "Excel 8.0";
                }
                if (MicrosoftDriver == MicrosoftDriverEnum.OleDb4)
                {
                    // The Jet form quotes Extended Properties with double quotes, the ACE form
                    // with single quotes; both give the same three settings.
                    connectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=""{1};HDR={2};IMEX=1"";";
                }
                else
                {
                    connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties='{1};HDR={2};IMEX=1';";
                }
                connectionString = string.Format(connectionString, excelPath, excelVersion, IncludeHeaders ? "Yes" : "No");
            }

            // The full connection string, including the file path, is written to the debug log.
            log.Debug(string.Format("Connecting using '{0}'", connectionString));

            var conn = new OleDbConnection(connectionString);
            // Opening here means a missing file or provider fails inside the caller's try block.
            conn.Open();
            return conn;
        }
    }
}
