/*
 * Executes a statement against the connection opened by the base task, after substituting values
 * from an optional parameter file. The task's output is a static value holding the configured
 * Query, not anything the database returns.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    [Task("OLEDB Execute", "Workflow")]
    [HelpLink(Consts.HelpLink.OleDbExecute)]
    public class OleDbExecute : BaseOleDbTask
    {
        #region Properties

        [Category("Settings")]
        [DisplayName("Parameter Input File")]
        [Description("")]
        public QuaberiaObject ParameterInput { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OleDbExecute class
        /// </summary>
        public OleDbExecute() : base()
        {
            Name = Consts.Task.OleDbExecute;
            ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #endregion Constructor

        #region Internal Functions

        protected override QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();

            // ProcessParameterFile merges ParameterInput into the query text. The processed text
            // is what runs, but the output below reports the unprocessed Query.
            var query = DatabaseHelper.ProcessParameterFile((string)Query, ParameterInput);

            // The scalar result is discarded. Any exception propagates to
            // BaseOleDbTask.RunInternal, which logs it and marks the task failed.
            DatabaseHelper.ExecuteScalar(OleDbConnection.DbConnection, query, Timeout);
            
            output.Type = QuaberiaObjectType.StaticValue;
            output.Value = Query;
            
            LastResult = ResultCode.Success;

            progress.Complete();
            return output;
        }

        #endregion Internal Functions
    }
}
