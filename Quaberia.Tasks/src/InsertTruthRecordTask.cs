/*
 * Builds one store record from the configured name/value pairs, fills in a missing Profile with
 * the parent workflow's Id, and inserts it. The outcome shows only in LastResult and the log,
 * because RunInternal returns an empty object whether the insert works or fails. Exceptions from
 * preparing or inserting are caught here, so the task does not throw for them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Tasks
{
    /// <summary>
    /// Inserts one new store record built from InsertFields.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Insert Truth Record", "Workflow")]
    [HelpLink("quaberia-core/insert-truth-record.html")]
    public class InsertTruthRecordTask : Task
    {
        #region Parameters

        [Category("Truth Record Settings")]
        [DisplayName("Insert Fields")]
        [Description("The truth record columns to insert into a new row in the Truth.")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TruthNameValueCollectionTypeConverter))]
        public List<TruthNameValue> InsertFields { get; set; }

        #endregion Parameters

        #region Constructor

        public InsertTruthRecordTask()
            : base()
        {
            this.Name = "Insert Truth Record";
            // Starts empty, and the list goes to PrepareTruthRecord unchanged, so a task with no
            // fields still reaches the store call.
            InsertFields = new List<TruthNameValue>();
        }

        #endregion Constructor
        #region Overrides

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                // The Profile check reads the returned record at once, so a null result would
                // throw there and end in the catch as Fail.
                TruthRecord itr = RunTime.Truth.PrepareTruthRecord(InsertFields);

                // Records need a Profile; when none is given, the parent workflow's Id is used.
                if (string.IsNullOrEmpty(itr.Profile))
                {
                    log.Warning("No Profile (Workflow Id) was specified for the current Truth record insert, the current Workflow Id will be used.");
                    // If Parent is null this line throws, and the catch records Fail without
                    // inserting.
                    itr.Profile = this.Parent.Id;
                }

                // Passed by ref so that the store can write back the ids logged below.
                Core.RunTime.Truth.InsertTruth(ref itr);
                // Missing ids are logged as empty text, e.g. a record with no ExternalId is logged
                // as ExternalId ''.
                log.Debug(string.Format("Successfully inserted Truth record with ExternalId '{0}' and InternalId {1}", itr.ExternalId ?? string.Empty, itr.InternalId ?? string.Empty), LogLevelEnum.Task);
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Errors are logged, and LastResult is set to Failed.
                log.Error("An error occurred while attempting to insert the Truth record", ex);
                LastResult = ResultCode.Fail;
            }

            // Nothing about the inserted record goes downstream; later steps must read LastResult.
            return new QuaberiaObject();
        }

        #endregion Overrides
    }
}
