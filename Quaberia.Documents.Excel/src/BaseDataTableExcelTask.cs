/*
 * Reads one worksheet of the file opened by GetConnection into the DataTable property, so that
 * subclasses can call RunInternal and then read DataTable and LastResult. RunInternal checks the
 * worksheet name, rewrites it with TreatWorksheetName, and runs a SELECT over the bracketed name.
 * It fills a table named after DataTableName, or after the worksheet when that is blank, and sets
 * a success code from the row count. Exceptions are logged and turned into ResultCode.Fail instead
 * of being thrown, and the connection is closed in the finally block.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Serializers;

namespace Quaberia.Documents.Excel
{
    /// <summary>
    /// The base class all Data Table returning Task classes need to inherit.
    /// </summary>
    /// <seealso cref="Quaberia.Core.Task" />
    public abstract class BaseDataTableExcelTask : BaseExcelTask
    {
        #region Private Constants

        /// <summary>
        /// If a name contains any of these characters, TreatWorksheetName wraps it in single
        /// quotes.
        /// </summary>
        private const string EscapeSpecialCharacters = "`!\"$%^&()-+={};@#~|,<> ";
        /// <summary>
        /// Each of these characters is replaced with an underscore in the name.
        /// </summary>
        private const string ReplaceUnderscoreCharacters = "`!";
        /// <summary>
        /// Each of these characters is replaced with '#' in the name.
        /// </summary>
        private const string ReplaceHashCharacters = ".";

        #endregion

        #region Public Properties

        /// <summary>
        /// Excel document datatable that is created.
        /// </summary>
        /// <value>The data table.</value>
        [Browsable(false)]
        [XmlIgnore()]
        public DataTable DataTable { get; set; }

        /// <summary>
        /// Name of the worksheet to convert in the document.
        /// </summary>
        /// <value>The name of the worksheet.</value>
        [DisplayName("Worksheet Name")]
        [Description("The name of the worksheet in the Excel file that you would like to process.")]
        [Category("Excel Settings")]
        public QuaberiaObject WorksheetName { get; set; }

        /// <summary>
        /// Gets or sets the name of the data table.
        /// </summary>
        /// <value>The name of the data table.</value>
        [DisplayName("Data Table Name")]
        [Description("The name of the data table to use when extracting information from the Excel sheet, leave blank to use the Worksheet Name.")]
        [Category("Excel Settings")]
        public QuaberiaObject DataTableName { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Both values start empty; RunInternal rejects a blank worksheet name at run time.
        /// </summary>
        public BaseDataTableExcelTask() : base()
        {
            WorksheetName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DataTableName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Always returns a new empty object, so callers must read DataTable and LastResult. If the
        /// run fails before the fill, DataTable keeps its previous value, so callers should check
        /// Success first.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject returnObject = new QuaberiaObject();

            OleDbConnection conn = null;
            bool isWorksheetSpecial = false;

            try
            {
                conn = GetConnection(log, input);

                string workName = (string)WorksheetName;

                if (String.IsNullOrWhiteSpace(workName))
                {
                    throw new Exception("You haven't specified a Worksheet Name. Please specify the name of the Excel sheet to process.");
                }

                string sheet = workName;

                sheet = TreatWorksheetName(sheet);

                // Quoted names come from TreatWorksheetName or were passed in already quoted. For
                // example, "My Sheet" becomes 'My Sheet$' and causes the warning below.
                if (sheet.StartsWith("'") && sheet.EndsWith("'"))
                {
                    isWorksheetSpecial = true;
                }

                if (isWorksheetSpecial)
                {
                    log.Warning(string.Format("There is a known limitation with the Excel ODBC driver surrounding special characters in Sheet names not being fully supported. The Sheet with name {0} contains one or more of these characters (https://docs.microsoft.com/en-us/sql/odbc/microsoft/table-name-limitations) and so may not run as expected. If you encounter issues, try renaming the Sheet name so that it doesn't contain any non alpha numeric characters and try again.", workName));
                }

                // Any ']' is removed so that it cannot end the bracketed identifier early.
                var command = new OleDbCommand(string.Format("SELECT * FROM [{0}]", sheet.Replace("]", string.Empty)), conn);
                command.CommandType = CommandType.Text;

                log.Debug(string.Format("Running query '{0}'", command.CommandText));

                OleDbDataAdapter da = new OleDbDataAdapter(command);
                QuaberiaObject dtName = DataTableName;
                // Falls back to the raw worksheet name, not the treated one.
                if (string.IsNullOrEmpty(dtName))
                {
                    dtName = workName;
                }
                DataTable = new DataTable(dtName);
                da.Fill(DataTable);

                log.Debug(String.Format("Exported '{0}' record to table '{1}'", DataTable.Rows.Count, WorksheetName));

                // An empty sheet still counts as success, but as SuccessNoData.
                if (DataTable.Rows.Count > 0)
                {
                    LastResult = ResultCode.SuccessData;
                }
                else
                {
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception ex)
            {
                // This also catches the blank worksheet name exception thrown above.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // conn stays null if GetConnection threw, so there is nothing to close.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                conn = null;
            }

            progress.Complete();

            return returnObject;
        }

        /// <summary>
        /// A name already ending in "$" or "$'" is returned unchanged. For example, "Sales.v2" has
        /// no special character and becomes Sales#v2$, while "Q1 Data!" becomes 'Q1 Data_$'.
        /// </summary>
        private string TreatWorksheetName(string worksheetName)
        {
            if (!worksheetName.EndsWith("$'") && !worksheetName.EndsWith("$"))
            {
                // The check runs before the replacements, so '`' and '!' still cause quoting even
                // though they are replaced.
                bool special = worksheetName.IndexOfAny(EscapeSpecialCharacters.ToCharArray()) > -1;

                foreach(var underscore in ReplaceUnderscoreCharacters)
                {
                    worksheetName = worksheetName.Replace(underscore, '_');
                }

                foreach (var hash in ReplaceHashCharacters)
                {
                    worksheetName = worksheetName.Replace(hash, '#');
                }

                worksheetName = $"{(special ? "'" : string.Empty)}{worksheetName}${(special ? "'" : string.Empty)}";
            }

            return worksheetName;
        }

        #endregion
    }
}
