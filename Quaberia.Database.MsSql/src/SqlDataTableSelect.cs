using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Data;
using System.Data.SqlClient;

namespace Quaberia.Database.MsSql
{
    [Serializable]
    public class SqlDataTableSelect : BaseMsSqlTask
    {
        #region Non-editable Properties

        /// <summary>
        /// Filled by RunMsSqlInternal and read afterwards by subclasses such as SqlRepeater.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public System.Data.DataTable DataTable;

        #endregion

        public SqlDataTableSelect()
        {
            Name = "MSSQL Data Table Select";
            Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new table is made on each run, so rows from an earlier run do not carry over.
            DataTable = new System.Data.DataTable();

            // Execute command on the open connection
            SqlConnection sqlConnection = MsSqlConnection.DbConnection as SqlConnection;
            // Query is converted to the SQL text, and the command runs on the connection that
            // RunInternal already opened.
            using (var da = new SqlDataAdapter(Query, sqlConnection))
            {
                if (TimeoutInt.HasValue)
                    da.SelectCommand.CommandTimeout = TimeoutInt.Value;

                // Fill table
                da.Fill(DataTable);
            }

            LastResult = ResultCode.Success;

            return new QuaberiaObject();
        }
    }
}
