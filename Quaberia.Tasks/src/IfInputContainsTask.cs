/*
 * Sets a workflow condition by whether the configured Input text contains the Match text, then
 * runs the ConditionTask base with that result. Both values come from the task's own properties;
 * the incoming input parameter is only passed on to the base run.
 */
namespace Quaberia.Tasks
{
    using System;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("If Input Contains", "Workflow")]
    [HelpLink("quaberia-core/if-input-contains.html")]
    public class IfInputContainsTask : ConditionTask
    {
        public IfInputContainsTask()
        {
            this.Name = "If Input Contains";
            this.Input = new ZO(QuaberiaObjectType.StaticValue);
            this.Match = new ZO(QuaberiaObjectType.StaticValue);
        }

        [System.ComponentModel.Category("Match Settings")]
        [System.ComponentModel.DisplayName("Input")]
        [System.ComponentModel.Description("The input to check.")]
        public ZO Input { get; set; }

        [System.ComponentModel.Category("Match Settings")]
        [System.ComponentModel.DisplayName("Match")]
        [System.ComponentModel.Description("The value to match the input against.")]
        public ZO Match { get; set; }

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            try
            {
                // Both ZO values are converted to string here; if either gives null, Contains
                // throws and the catch sets Fail with the condition false.
                string strInput = Input;
                string strMatch = Match;
                // string.Contains is ordinal and case-sensitive: Input "ORDER-1234" with Match
                // "1234" is met, with Match "order" it is not, and an empty Match always matches.
                if (strInput.Contains(strMatch))
                {
                    this.ConditionMet = true;
                    log.Debug("Input contains match field.");
                }
                else
                {
                    this.ConditionMet = false;
                    log.Debug("Input does not contain match field.");
                }                
                this.LastResult = Quaberia.Core.Objects.ResultCode.Success;
            }
            catch(Exception ex)
            {
                this.LastResult = Quaberia.Core.Objects.ResultCode.Fail;
                this.ConditionMet = false;
                log.Error(ex);
            }
            output = base.RunInternal(progress, log, input);
            progress.Complete();
            return output;
        }
    }
}
