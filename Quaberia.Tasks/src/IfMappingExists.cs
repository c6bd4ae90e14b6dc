/*
 * Sets the condition of a condition task by checking whether a value is present in a named
 * mapping. RunInternal reads the mapping name and match value as strings and picks a lookup on the
 * From or To side, with exact or contains matching. It records the answer in ConditionMet and then
 * hands control to the base condition run, whose output it returns.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Documents.XML;
using Quaberia.XsltFunctions.Mappings;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Other, SystemEnum.Quaberia)]
    [Task("If Mapping Exists", Core.TaskCategory.Workflow)]
    [HelpLink("quaberia-core/if-mapping-exists.html")]
    public class IfMappingExists : ConditionTask
    {
        [Category("Match Settings")]
        [DisplayName("Mapping Name")]
        [Description("Enter the name of the mapping you have created within Quaberia.")]
        public QuaberiaObject MappingName { get; set; }

        /// <summary>
        /// Picks which lookup runs below: From calls MapFromExists, any other value calls
        /// MapToExists.
        /// </summary>
        [Category("Match Settings")]
        [DisplayName("Mapping Direction")]
        [Description("Choose From to lookup a value from the To column, and To to lookup a value from the From column.")]
        public MatchTypeEnum MappingDirection { get; set; }

        /// <summary>
        /// When true, the contains direction below is still passed to the lookup, and the lookup
        /// decides whether it applies.
        /// </summary>
        [Category("Match Settings")]
        [DisplayName("Exact Match")]
        [Description("Set to True if an exact match is required, False will check if the mapping contains the value.")]
        public bool ExactMatch { get; set; }

        [Category("Match Settings")]
        [DisplayName("Contains Match Direction")]
        [Description("Choose MappingContainsValue to find the first match where the mapping contains the value, and ValueContainsMapping to find the first match where the mapping is found in the value.")]
        public ContainsMatchTypeEnum ContainsMatchDirection { get; set; }

        [Category("Match Settings")]
        [DisplayName("Match Value")]
        [Description("The value to match against the mapping.")]
        public QuaberiaObject MatchValue { get; set; }

        public IfMappingExists()
        {
            Name = "If Mapping Exists";
            MappingName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            MappingDirection = MatchTypeEnum.From;
            ExactMatch = true;
            ContainsMatchDirection = ContainsMatchTypeEnum.MappingContainsValue;
            MatchValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // Both settings go through the explicit string conversion of QuaberiaObject, so
                // dynamic values are resolved at run time.
                var mappingName = (string) MappingName;
                var matchValue = (string) MatchValue;

                var func = new MappingFunctions();
                // True only for MappingContainsValue; any other choice passes false, meaning the
                // mapping is looked for in the value.
                var callContains = (ContainsMatchDirection == ContainsMatchTypeEnum.MappingContainsValue);

                if ((MappingDirection == MatchTypeEnum.From) ?
                    func.MapFromExists(mappingName, matchValue, ExactMatch, callContains) : 
                    func.MapToExists(mappingName, matchValue, ExactMatch, callContains))
                {
                    ConditionMet = true;
                    log.Debug("Match found in mapping.", LogLevelEnum.Task);
                }
                else
                {
                    ConditionMet = false;
                    log.Debug("Match not found in mapping.", LogLevelEnum.Task);
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception oEx)
            {
                // A failed lookup leaves the condition unmet, so the task behaves as if no match
                // was found while reporting Fail.
                LastResult = ResultCode.Fail;
                ConditionMet = false;
                log.Error(oEx);
            }

            // The base condition run happens on both the success and the failure path, always
            // after ConditionMet has been set.
            var output = base.RunInternal(progress, log, input);
            progress.Complete();

            return output;
        }
    }
}
