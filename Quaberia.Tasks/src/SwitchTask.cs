/*
 * Runs one of seven configurable child tasks, picked by the outcome code the active workflow last
 * recorded. Each branch property is edited and serialized the same way. RunInternal maps the
 * outcome to a property and, if that property is set, runs the child with this task's input,
 * progress and log. The child's result and outcome then become this task's own.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Core.TypeConverters;

namespace Quaberia.Tasks 
{
	[Serializable, System("Other", "Quaberia"), Task("Switch Task", "Workflow"), HelpLink("quaberia-core/switch-task.html")]
	public class SwitchTask : Task
	{
        /// <summary>
        /// Each of the seven branch properties is tied to exactly one ResultCode in RunInternal.
        /// Leaving a property null turns its outcome into a no-op rather than an error.
        /// </summary>
        [Category("Behaviour"), DisplayName("On Success Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task succeeds.")]
        [TypeConverter(typeof(FailTaskConverter))]
		[XmlElement("OnSuccess", Type = typeof(TaskSerializer))]
		public Task OnSuccess { get; set; }

        [Category("Behaviour"), DisplayName("On Success Data Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task succeeds with data.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnSuccessData", Type = typeof(TaskSerializer))]
		public Task OnSuccessData { get; set; }

        [Category("Behaviour"), DisplayName("On Success No Data Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task succeeds with no data.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnSuccessNoData", Type = typeof(TaskSerializer))]
		public Task OnSuccessNoData { get; set; }
	
        [Category("Behaviour"), DisplayName("On Fail Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task fails.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnFail", Type = typeof(TaskSerializer))]
		public Task OnFail { get; set; }

        [Category("Behaviour"), DisplayName("On Not Found Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task is not found.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnNotFound", Type = typeof(TaskSerializer))]
		public Task OnNotFound { get; set; }
		
        [Category("Behaviour"), DisplayName("On Not Authorised Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task is not authorised.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnNotAuthorised", Type = typeof(TaskSerializer))]
		public Task OnNotAuthorised { get; set; }

        [Category("Behaviour"), DisplayName("On Cancelled Task")]
        [Editor(typeof(FailTaskTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The task to run if this task is cancelled.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [XmlElement("OnCancelled", Type = typeof(TaskSerializer))]
		public Task OnCancelled { get; set; }

		public SwitchTask()
		{
			// The default display name, which users can rename after creating the task.
			Name = "Switch Task";
		}

        /// <summary>
        /// Returns the chosen child's output unchanged, so whatever the child produces flows on as
        /// this task's output.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Progress is reset here and completed at the end. The chosen child gets the same
            // progress object, so its own updates fall between these two calls.
            progress.Update(0);

            // Starting from a fresh object means callers get an empty, non-null result when no
            // branch is configured for the outcome.
            var retVal = new QuaberiaObject();
            Task oTask = null;

            // Reads the previous step's outcome from the active workflow, not from this task's
            // input. Any code not listed below leaves oTask null.
            switch (RunTime.ActiveWorkflow.LastResult)
            {
                case ResultCode.Success:
                    oTask = OnSuccess;
                    break;
                case ResultCode.SuccessData:
                    oTask = OnSuccessData;
                    break;
                case ResultCode.SuccessNoData:
                    oTask = OnSuccessNoData;
                    break;
                case ResultCode.Fail:
                    oTask = OnFail;
                    break;
                case ResultCode.NotFound:
                    oTask = OnNotFound;
                    break;
                case ResultCode.NotAuthorised:
                    oTask = OnNotAuthorised;
                    break;
                case ResultCode.Cancelled:
                    oTask = OnCancelled;
                    break;
            }

            // With no task set for the outcome, nothing runs: the result is an empty QuaberiaObject
            // and this task's LastResult is left as it was.
            if (oTask != null)
            {
                // Gives the chosen child the same parent as this switch before it runs, so it sits
                // under the same parent rather than under the switch.
                oTask.Parent = Parent;
                retVal = oTask.Run(progress, log, input);
                // Copying the child's outcome means this switch reports, for example, Fail when
                // its OnSuccess child fails, instead of keeping its own earlier result.
                LastResult = oTask.LastResult;
            }

            // Called on every path, including when no child ran, so progress always reaches
            // completion.
            progress.Complete();
			
			return retVal;
		}
	}
}
