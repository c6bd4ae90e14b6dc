/*
 * Runs the query and keeps the whole result in memory as DataTable instead of producing output;
 * OdbcRepeater builds on this to step through the rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    public class OdbcDataTableSelect : BaseOdbcTask
    {
        /// <summary>
        /// The outputted data table
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public DataTable DataTable { get; set; }

        public OdbcDataTableSelect()
        {
            this.Name = "Data Table Select";
            // DataTable starts empty, so it is non-null before the first run.
            this.DataTable = new DataTable();
        }

        protected override QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            // Passes the Query object straight through with empty root and row names and no
            // parameter-file processing; the returned output is empty, and the rows are reachable
            // only through DataTable.
            this.DataTable = DatabaseHelper.GetDataTable(this.OdbcConnection.DbConnection, this.Query, string.Empty, string.Empty, this.Timeout);
            this.LastResult = ResultCode.Success;
            return output;
        }
    }
}
