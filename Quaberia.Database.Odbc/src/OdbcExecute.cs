/*
 * Runs a statement through ExecuteScalar after rewriting the query from an optional parameter
 * file; the scalar value is discarded and the output echoes the query.
 */
using System;
using System.IO;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.Database.Odbc
{
    [Serializable()]
    [Task("ODBC Execute", "Workflow")]
    [HelpLink(Consts.HelpLink.OdbcExecute)]
    public class OdbcExecute : BaseOdbcTask
    {
        public OdbcExecute()
        {
            this.Name = "ODBC Execute";
            // ParameterInput starts as an empty file value and is passed to ProcessParameterFile
            // unchanged when no file is chosen.
            this.ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        [Category("Settings")]
        [DisplayName("Parameter Input File")]
        [Description("")]
        public QuaberiaObject ParameterInput { get; set; }

        protected override QuaberiaObject RunODBCInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            string newQuery = DatabaseHelper.ProcessParameterFile(this.Query, this.ParameterInput);
            DatabaseHelper.ExecuteScalar(this.OdbcConnection.DbConnection, newQuery, this.Timeout);
            // The processed newQuery is what runs, but the output's Value is set to the
            // unprocessed Query object.
            output.Type = QuaberiaObjectType.StaticValue;
            output.Value = Query;

            this.LastResult = ResultCode.Success;
            progress.Complete();
            return output;
        }
    }
}
