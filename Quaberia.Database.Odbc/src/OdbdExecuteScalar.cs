/*
 * Runs the query as a scalar command and returns its single value as a static-value output,
 * counting one item in and one out.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [Task("ODBC Execute Scalar", "Workflow")]
    [HelpLink(Consts.HelpLink.OdbdExecuteScalar)]
    public class OdbdExecuteScalar : BaseOdbcTask
    {
        public OdbdExecuteScalar()
        {
            this.Name = "ODBC Execute Scalar";
        }

        protected override QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // The Query object goes to ExecuteScalar without any parameter-file processing.
            output.Value = DatabaseHelper.ExecuteScalar(this.OdbcConnection.DbConnection, this.Query, this.Timeout);

            this.LastResult = ResultCode.Success;
            // The counts are fixed at one, whatever the query touched.
            this.InCount = this.OutCount = 1;
            progress.Complete();
            return output;
        }
    }
}
