/*
 * Runs the configured query on the connection the base class has opened and returns its scalar
 * result as a static value; unlike SqlExecute, it applies no parameter file.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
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
    [Task("MS SQL Execute Scalar", "Workflow")]
    [HelpLink("database/ms-sql-execute-scalar.html")]
    public class SqlExecuteScalar : BaseMsSqlTask
    {
        public SqlExecuteScalar()
        {
            Name = "MS SQL Execute Scalar";
        }

        /// <summary>
        /// Processes this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            result.Value = DatabaseHelper.ExecuteScalar(MsSqlConnection.DbConnection, Query.ToString(), TimeoutInt, null);
            LastResult = ResultCode.Success;
            // One query in and one value out, so both counts are fixed at 1 whatever the query
            // returns.
            InCount = OutCount = 1;
            progress.Complete();
            return result;
        }
    }
}
