/*
 * Runs the configured query on the connection opened by the base task and keeps the whole result
 * in DataTable for later use, returning an empty object as its output. DataTable is hidden from
 * the editor and excluded from XML serialization.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.Data;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    public class OleDbDataTableSelect : BaseOleDbTask
    {
        #region Properties

        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public DataTable DataTable { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OleDbDataTableSelect class
        /// </summary>
        public OleDbDataTableSelect() : base()
        {
            Name = "Data Table Select";
            DataTable = new DataTable();
        }

        #endregion Constructor

        #region Internal Functions

        protected override QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();

            // Empty root and row names are passed, and Query runs without parameter-file
            // substitution. DataTable is replaced on every run.
            DataTable = DatabaseHelper.GetDataTable(OleDbConnection.DbConnection, (string)Query, string.Empty, string.Empty, Timeout);
            LastResult = ResultCode.Success;

            return output;
        }

        #endregion Internal Functions
    }
}
