/*
 * Runs a nested list of child tasks as one workflow step, passing the incoming input to them, and
 * returns the parent's last output once they finish.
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
    [TaskAttribute("Container Task", "Workflow")]
    [HelpLink("quaberia-core/container-task.html")]
    public class ContainerTask : Task, IRepeater
    {
        public ContainerTask()
        {
            Name = "Container Task";
            Tasks = new List<Task>();
        }

        /// <summary>
        /// Hidden from the property grid; each entry is serialized through TaskSerializer so that
        /// children of any Task subtype round-trip as Task elements.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlArrayItem("Task", Type = typeof(TaskSerializer))]
        public List<Task> Tasks { get; set; }

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            try
            {
                this.LastResult = this.Tasks.Run(this.Parent, progress, log, input, this.ChildTasksCanResume());
                // An empty or skipped child list reports Unknown; the container treats that as
                // success.
                if (this.LastResult == Core.Objects.ResultCode.Unknown) this.LastResult = Core.Objects.ResultCode.Success;
                // The children run under the same Parent, so the container returns whatever output
                // the parent recorded last; on an exception it returns the empty object made above
                // instead.
                output = this.Parent.LastOutput;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            progress.Complete();
            return output;
        }
    }
}
