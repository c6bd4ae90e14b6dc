/*
 * Evaluates a workflow condition: whether at least one Truth record matches MatchFields.
 * RunInternal sets ConditionMet from the lookup, then hands control to the ConditionTask base and
 * returns that call's result after marking progress complete. An empty MatchFields list is not
 * rejected here; it goes straight to the lookup.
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
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("If Truth Record Exists", "Workflow")]
    [HelpLink("quaberia-core/if-truth-record-exists.html")]
    public class IfTruthRecordExistsTask : ConditionTask
    {
        #region Parameters

        /// <summary>
        /// Category, display name and description are shown in the property grid. The Editor and
        /// TypeConverter attributes name the classes used to edit and convert this list there.
        /// </summary>
        [Category("Truth Record Settings")]
        [DisplayName("Match Truth Records on")]
        [Description("The truth record criteria to apply when identifying Truth Record(s). Only records matching all criteria will be processed")]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TruthNameValueMatchCollectionTypeConverter))]
        public List<TruthNameValueMatch> MatchFields { get; set; }

        #endregion Parameters

        #region Constructor

        public IfTruthRecordExistsTask()
            : base()
        {
            this.Name = "If Truth Record Exists";
            // Starts as an empty list, not null.
            MatchFields = new List<TruthNameValueMatch>();
        }

        #endregion Constructor

        #region Overrides

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject();

            try
            {
                List<TruthRecord> existingTruthMatches = RunTime.Truth.GetTruthRecords((List<TruthNameValueMatch>)MatchFields);
                // A null result counts the same as an empty one: the condition is not met.
                ConditionMet = existingTruthMatches != null && existingTruthMatches.Count > 0;

                if (ConditionMet)
                {
                    log.Debug("One or more Truth records found matching specified criteria.");
                }
                else
                {
                    log.Debug("Could not find a Truth record matching the specified criteria.");
                }

                // Success means the check ran, whichever way it came out; the outcome itself is
                // held in ConditionMet.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                // A failed lookup still leaves a definite false for the base class to act on.
                ConditionMet = false;
                log.Error(new Exception(string.Format("An error occurred while checking whether a Truth record with the specified criteria exists, see error report for more information"), ex));
            }

            // Reached on both the success and the error path, after ConditionMet has been set, so
            // the base class sees its final value.
            var conditionTaskResult = base.RunInternal(progress, log, input);
            progress.Complete();

            return conditionTaskResult;
        }

        #endregion Overrides
    }
}
