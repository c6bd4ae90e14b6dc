/*
 * Runs Query as a scalar command on the connection opened by the base task and returns the value
 * as a static value.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;

namespace Quaberia.Database.OleDb
{
    [Serializable]
    [Task("OLEDB Execute Scalar", "Workflow")]
    [HelpLink(Consts.HelpLink.OleDbExecuteScalar)]
    public class OleDbExecuteScalar : BaseOleDbTask
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OleDbExecuteScalar class
        /// </summary>
        public OleDbExecuteScalar() : base()
        {
            Name = Consts.Task.OleDbExecuteScalar;
        }

        #endregion Constructor

        #region Internal Functions

        protected override QuaberiaObject RunOleDbInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Query is used as-is, with no parameter-file substitution.
            var output = new QuaberiaObject(QuaberiaObjectType.StaticValue)
                {
                    Value = DatabaseHelper.ExecuteScalar(OleDbConnection.DbConnection, (string)Query, Timeout)
                };

            LastResult = ResultCode.Success;

            // A scalar run counts as one item in and one item out, whatever the query returned.
            InCount = OutCount = 1;

            progress.Complete();
            return output;
        }

        #endregion Internal Functions
    }
}
