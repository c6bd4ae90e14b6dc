/*
 * Runs one operation against every Truth record that matches MatchFields, leaving the operation
 * itself to subclasses. A subclass passes a verb to the constructor, which is used only to build
 * log and error messages, and implements TruthOperation for a single record id. RunInternal first
 * validates, then fetches the matching records, then calls TruthOperation for each record until
 * the list ends or progress is cancelled.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace Quaberia.Tasks
{
    [Serializable]
    [System("Other", "Quaberia")]
    public abstract class BaseTruthRecordMatchTask : Task
    {
        private string _truthOperationName = string.Empty;

        public virtual List<TruthNameValueMatch> MatchFields { get; set; }

        public BaseTruthRecordMatchTask(string truthOperationName) : base()
        {
            MatchFields = new List<TruthNameValueMatch>();
            _truthOperationName = truthOperationName;
        }

        /// <summary>
        /// A failure on one record is logged and the loop moves on, so LastResult stays Success. A
        /// failure in PreValidate or in the lookup sets Fail instead. The returned object is a new,
        /// empty QuaberiaObject on every path.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                // Throws when MatchFields is empty, so the outer catch logs an error and sets Fail
                // before any lookup is made.
                PreValidate();
                List<TruthRecord> _truthMatches = Core.RunTime.Truth.GetTruthRecords((List<TruthNameValueMatch>)MatchFields);

                if (_truthMatches != null && _truthMatches.Count > 0)
                {
                    // Set before the loop, so cancelling part-way through still leaves Success.
                    LastResult = ResultCode.Success;

                    foreach (var truthRecord in _truthMatches)
                    {
                        if (progress.Cancelled)
                            break;

                        try
                        {
                            TruthOperation(truthRecord.Id.ToString());
                            // The message appends "ed" to the verb passed to the constructor.
                            log.Debug(string.Format("Successfully {0}ed Truth record with Id {1}", _truthOperationName, truthRecord.Id), LogLevelEnum.Task);
                        }
                        catch (Exception exi)
                        {
                            log.Error(new Exception(string.Format("An error occurred while attempting to {0} Truth record with Id {1}, see error report for more information", _truthOperationName, truthRecord.Id), exi));
                        }
                    }
                }
                else
                {
                    // A null or empty lookup result is not treated as an error.
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch (Exception ex)
            {
                log.Error(new Exception(string.Format("An error occurred while attempting to access the Truth, check that you are passing valid query parameters"), ex));
                LastResult = ResultCode.Fail;
            }

            return new QuaberiaObject();
        }

        protected virtual void PreValidate()
        {
            if (MatchFields.Count == 0)
            {
                throw new Exception("You must provide at least one Match Field to use this task");
            }
        }

        /// <summary>
        /// Receives the record's Id as a string; RunInternal ignores the bool it returns.
        /// </summary>
        protected abstract bool TruthOperation(string truthRecordId);
    }
}
