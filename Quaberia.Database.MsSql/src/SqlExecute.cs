/*
 * Runs a SQL command on the connection the base class has already opened. The query first has its
 * parameters filled from the optional ParameterInput file, then runs through
 * DatabaseHelper.ExecuteScalar, whose value is discarded, and the task returns the configured
 * Query as a static value.
 */
using Microsoft.SqlServer.Management.Common;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.MsSql;

namespace Quaberia.Database.MsSql
{
    [Serializable]
    [Task("MS SQL Execute", "Workflow")]
    [HelpLink("database/ms-sql-execute.html")]
    public class SqlExecute : BaseMsSqlTask
    {
        #region Editable properties

        [Category("Settings"), DisplayName("Parameter Input File"), Description("")]
        public QuaberiaObject ParameterInput { get; set; }

        #endregion

        public SqlExecute()
        {
            Name = "MS SQL Execute";
            ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            
            var query = DatabaseHelper.ProcessParameterFile(Query, ParameterInput);
            // Uses the connection opened by RunInternal and the task's TimeoutInt.
            DatabaseHelper.ExecuteScalar(MsSqlConnection.DbConnection, query, TimeoutInt, null);
            result.Type = QuaberiaObjectType.StaticValue;
            // The returned value is the Query property itself, not the query after parameter
            // substitution.
            result.Value = Query;

            LastResult = ResultCode.Success;
            progress.Complete();
            return result;
        }
    }
}
