#region Imports

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Stores a variable in the parent workflow.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Set Variable", "Workflow")]
    [HelpLink("quaberia-core/set-variable.html")]
    public class SetVariable : Task
    {
        /// <summary>
        /// The name of your variable that will be stored in your workflow. You can reference this in task settings
        /// by using Context.Workflow["VariableName"]
        /// </summary>
        [Category("Variable Settings"), DisplayName("Variable Key"), Description("The name of your variable that will be stored in your workflow. You can reference this in task settings by using Context.Workflow[\"VariableName\"]")]
        public QuaberiaObject VariableKey { get; set; }

        /// <summary>
        /// The content of your variable that will be stored in your workflow. You can reference this in task settings
        /// by using Context.Workflow["VariableName"]
        /// </summary>
        [Category("Variable Settings"), DisplayName("Variable Value"), Description("The content of your variable that will be stored in your workflow. You can reference this in task settings by using Context.Workflow[\"VariableName\"]")]
        public QuaberiaObject VariableValue { get; set; }

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public SetVariable()
            : base()
        {
            Name = "Set Variable";
            VariableKey = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            VariableValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // The stored value depends on the value setting's type. An input connection copies
                // the previous task's output, and a task setting is read through the pointer
                // carried in the setting. Any other type stores a clone of the setting itself.
                switch (VariableValue.Type)
                {
                    case QuaberiaObjectType.PreviousValue:
                        if (RunTime.ActiveWorkflow?.PreviousOutput != null)
                        {
                            result = RunTime.ActiveWorkflow.PreviousOutput.Clone();
                        }
                        break;
                    case QuaberiaObjectType.TaskProperty:
                        if (RunTime.ActiveWorkflow != null)
                        {
                            // This reads the pointer from VariableValue, not from the run input,
                            // so the setting must hold a TaskPropertyPointer or the cast throws and
                            // the task fails.
                            result = ((TaskPropertyPointer)VariableValue.Value).GetPropertyValue(RunTime.ActiveWorkflow);
                        }
                        break;
                    default:
                        result = VariableValue.Clone();
                        break;
                }
                

                // Upsert overwrites any existing variable with the same key. If the source was
                // missing, an empty object is stored.
                Parent.Variables.Upsert(VariableKey, result);
                LastResult = ResultCode.Success;
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            // The stored value is also returned, so the next task receives it as its input.
            return result;
        }
    }
}
