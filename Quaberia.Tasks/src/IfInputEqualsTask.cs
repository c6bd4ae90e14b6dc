/*
 * Decides a workflow condition by comparing two settings as text: Input and Match are read as
 * strings and compared, ConditionMet records the outcome and LastResult records whether the
 * comparison ran. The base condition run is called only after both are set, on success and on
 * failure, and its return value becomes this task's output.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects; 

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Meets the condition when the input equals the match value.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("If Input Equals", "Workflow")]
    [HelpLink("quaberia-core/if-input-equals.html")]
    public class IfInputEqualsTask : ConditionTask
    {
        /// <summary>
        /// The input to check.
        /// </summary>
        [Category("Match Settings"), DisplayName("Input"), Description("The input to check.")]
        public QuaberiaObject Input { get; set; }

        /// <summary>
        /// The value to match the input against.
        /// </summary>
        [Category("Match Settings"), DisplayName("Match"), Description("The value to match the input against.")]
        public QuaberiaObject Match { get; set; }

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public IfInputEqualsTask()
        {
            Name = "If Input Equals";
            // Both settings start as static values and are read as text when the task runs.
            Input = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Match = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            
            try
            {
                // Each setting is read through its conversion to string, so the comparison is made
                // on text and not on the objects themselves.
                string inputString = Input;
                string matchString = Match;

                // For two strings object.Equals compares ordinally and is case sensitive, so "Abc"
                // and "abc" differ. Two nulls count as equal, and a null against any non-null
                // string does not.
                if (object.Equals(inputString, matchString))
                {
                    ConditionMet = true;
                    log.Debug("Input equals match field.");
                }
                else
                {
                    ConditionMet = false;
                    log.Debug("Input does not equal match field.");
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception e)
            {
                // Clearing ConditionMet here keeps a value from an earlier run from being reused
                // when the read throws before either branch above runs.
                LastResult = ResultCode.Fail;
                ConditionMet = false;
                log.Error(e);
            }

            // The base call sees the final ConditionMet and LastResult, including after a failure.
            result = base.RunInternal(progress, log, input);

            progress.Complete();
            return result;
        }
    }
}
