/*
 * Runs its child tasks only when the active workflow's else flag is set, clearing the flag first
 * so one setting triggers the branch once, and always returns an empty object.
 */
namespace Quaberia.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Serializers;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("Else Task", "Workflow")]
    [HelpLink("quaberia-core/else-task.html")]
    public class ElseTask : Task, IRepeater
    {
        public ElseTask()
        {
            base.Name = "Else Task";
            Tasks = new List<Task>();
        }

        [System.ComponentModel.Browsable(false)]
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            // Success is preset so that a skipped branch, where the flag is not set, still reports
            // success.
            this.LastResult = Core.Objects.ResultCode.Success;
            try
            {
                if (RunTime.ActiveWorkflow.ElseFlag)
                {
                    // The flag is cleared before the children run, so if a child sets it again it
                    // stays set after this task finishes.
                    RunTime.ActiveWorkflow.ElseFlag = false;
                    this.LastResult = this.Tasks.Run(this.Parent, progress, log, input, this.ChildTasksCanResume());
                }
                if (this.LastResult == Core.Objects.ResultCode.Unknown) this.LastResult = Core.Objects.ResultCode.Success;                
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            progress.Complete();
            // Unlike ContainerTask, this returns the empty object rather than the parent's last
            // output.
            return output;
        }
    }
}
