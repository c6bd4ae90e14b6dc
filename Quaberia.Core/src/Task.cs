using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Core
{
    /// <summary>
    /// Base of every task in a workflow. Run wraps the task's own RunInternal with the settings,
    /// status, counters, error handling and resume marking that every task shares. Members marked
    /// XmlIgnore hold runtime state and are never saved.
    /// </summary>
    [Serializable]
    public abstract class Task : ITask
    {
        /// <summary>
        /// The log of the current run, so helpers outside RunInternal can write to it.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        protected ILog _log;

        /// <summary>
        /// Whether the repeater running this task allows it to resume; null when no repeater runs it.
        /// </summary>
        private bool? _parentTaskConfigurationAllowsResume;

        private TaskStatusEnum _status;

        protected Task()
        {
            // A new task gets a fresh Id; a loaded one keeps its saved Id because the XML value
            // replaces this one.
            Id = Guid.NewGuid().ToString();
            Name = GetType().Name;
            Enabled = true;
            BreakOnFailure = false;
            CanResume = false;
            Resume = false;
            DebugLoggingEnabled = false;
            LastResult = ResultCode.Unknown;
            // 1753-01-01 is the earliest date SQL Server's datetime accepts, as on Workflow.
            LastRan = LastBegan = new DateTime(1753, 01, 01);
            LastValidationResult = true;
            _status = TaskStatusEnum.Unknown;
        }

        #region Events

        /// <summary>
        /// Raised each time Status changes, so views can show which task is running.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<TaskStatusEventArgs> StatusChanged;

        #endregion

        #region Properties

        [Category("Task Settings")]
        [ReadOnly(true)]
        public string Id { get; set; }

        [Category("Task Settings")]
        [Description("The name of the task.")]
        public string Name { get; set; }

        [Category("Task Settings")]
        [Description("Disabled tasks are skipped when the workflow runs.")]
        public bool Enabled { get; set; }

        [Category("Task Settings")]
        [DisplayName("Break on Failure")]
        [Description("Stop running the remaining tasks in this list if this task fails.")]
        public bool BreakOnFailure { get; set; }

        [Category("Task Settings")]
        [DisplayName("Can Resume from Failure")]
        [Description("If the workflow fails at this task, the next run starts again from this task. The 'Resume Workflow on Failure' option must also be set on the workflow.")]
        public bool CanResume { get; set; }

        /// <summary>
        /// Saved so that a pending resume carries over to the next run after a reload.
        /// </summary>
        [Browsable(false)]
        public bool Resume { get; set; }

        [Category("Task Settings")]
        [DisplayName("Debug Logging")]
        [Description("Write the debug messages of this task to the log.")]
        public bool DebugLoggingEnabled { get; set; }

        [Category("Task Settings")]
        [DisplayName("Run Task on Failure")]
        [Description("A task to run with this task's output when this task fails.")]
        [TypeConverter(typeof(FailTaskConverter))]
        [Editor(typeof(FailTaskTypeEditor), typeof(UITypeEditor))]
        [XmlElement(Type = typeof(TaskSerializer))]
        public Task OnFailure { get; set; }

        [Category("Task Settings")]
        [DisplayName("Last Result")]
        [Description("The result of the last run.")]
        [ReadOnly(true)]
        public ResultCode LastResult { get; set; }

        [Category("Task Settings")]
        [DisplayName("Last Ran")]
        [Description("The time the task last finished.")]
        [ReadOnly(true)]
        public DateTime LastRan { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public DateTime LastBegan { get; set; }

        /// <summary>
        /// True when the last result counts as a success (see ResultCodeExtensions.Success).
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool Success
        {
            get { return LastResult.Success(); }
        }

        /// <summary>
        /// The workflow this task runs in; set by the task list before each run.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [field: NonSerialized]
        public Workflow Parent { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public TaskStatusEnum Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    StatusChanged?.Invoke(this, new TaskStatusEventArgs { Status = value });
                }
            }
        }

        /// <summary>
        /// Records read, written and failed by the last run, for the workflow report.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int InCount { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public int OutCount { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public int ErrorCount { get; set; }

        /// <summary>
        /// The outcome of the last call to Validate; true until the task has been validated.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool LastValidationResult { get; set; }

        /// <summary>
        /// A folder of the workflow's working directory that keeps this task's files between runs.
        /// It is created on first use.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string TaskDataDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(Parent.WorkingDirectory, Id)).FullName; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the task: marks it running, turns on its debug logging, checks its settings at run
        /// time and calls RunInternal with the previous task's output. Invalid settings or an
        /// exception fail the task. A failed task is marked to resume the next run when it, the
        /// repeater running it and the workflow all allow it.
        /// </summary>
        /// <param name="progress">A reference for status updates and cancellation</param>
        /// <param name="log">A reference for logging</param>
        /// <param name="input">The output of the previous task; an empty object when none is given</param>
        /// <param name="parentTaskConfigurationAllowsResume">Whether the repeater running this task allows it to resume; null if none</param>
        /// <returns>The output for the next chained task, or null</returns>
        public QuaberiaObject Run(IProgress progress, ILog log, QuaberiaObject input = null, bool? parentTaskConfigurationAllowsResume = null)
        {
            QuaberiaObject output = null;
            string message;
            _log = log;
            _parentTaskConfigurationAllowsResume = parentTaskConfigurationAllowsResume;
            InCount = OutCount = ErrorCount = 0;
            Status = TaskStatusEnum.Running;

            // The task's own debug setting applies for its run only.
            bool taskDebugLogging = log.TaskDebugLoggingEnabled;
            log.TaskDebugLoggingEnabled = DebugLoggingEnabled;
            try
            {
                if (Validate(true, out message))
                {
                    output = RunInternal(progress, log, input ?? new QuaberiaObject());
                }
                else
                {
                    log.Error(string.Format("The settings of the task '{0}' are not valid: {1}", Name, message));
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                log.TaskDebugLoggingEnabled = taskDebugLogging;
            }

            // The Resume result makes the task list start at this task next time; a cancelled run
            // is never resumed.
            if (!Success && !progress.Cancelled && CanResume && _parentTaskConfigurationAllowsResume != false
                && (Parent == null || Parent.ShouldResume))
            {
                log.Info(string.Format("The workflow will resume from the task '{0}' the next time it runs", Name));
                LastResult = ResultCode.Resume;
            }

            Status = TaskStatusEnum.Complete;
            return output;
        }

        /// <summary>
        /// The task's own work. It sets LastResult and returns the output for the next task.
        /// </summary>
        protected abstract QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Whether the child tasks of this repeater may resume from failure: only when this task
        /// can resume and its own parent allows it.
        /// </summary>
        public bool? ChildTasksCanResume()
        {
            return CanResume && _parentTaskConfigurationAllowsResume != false;
        }

        /// <summary>
        /// Checks each QuaberiaObject setting against its validation attributes, before a run
        /// (runtime false) or as the task runs (runtime true). Each setting keeps its own outcome
        /// for the property grid; the task's is kept in LastValidationResult.
        /// </summary>
        /// <param name="runtime">Whether the task is running</param>
        /// <param name="message">Why the settings are not valid, one line per setting, or empty</param>
        public bool Validate(bool runtime, out string message)
        {
            List<string> errors = new List<string>();
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (!typeof(QuaberiaObject).IsAssignableFrom(property.PropertyType))
                {
                    continue;
                }
                QuaberiaObject value = (QuaberiaObject)property.GetValue(this);
                // The first failing validator of a setting gives its message.
                foreach (PropertyValidationAttribute validator in property.GetCustomAttributes(typeof(PropertyValidationAttribute), true))
                {
                    string error;
                    bool valid = validator.Validate(runtime, value, out error);
                    if (value != null)
                    {
                        value.LastValidationResult = valid;
                        value.LastValidationMessage = error;
                    }
                    if (!valid)
                    {
                        DisplayNameAttribute displayName = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute));
                        errors.Add(string.Format("{0}: {1}", displayName != null ? displayName.DisplayName : property.Name, error));
                        break;
                    }
                }
            }
            message = string.Join(Environment.NewLine, errors);
            LastValidationResult = errors.Count == 0;
            return LastValidationResult;
        }

        /// <summary>
        /// Upgrades settings saved by an older version of the task's assembly.
        /// </summary>
        /// <param name="serializedVersion">The version the task was saved with</param>
        public virtual void Upgrade(Version serializedVersion)
        {
        }

        /// <summary>
        /// True when the task was saved before the version that changed its settings.
        /// </summary>
        protected bool ShouldUpgrade(Version serializedVersion, Version upgradeVersion)
        {
            return serializedVersion != null && serializedVersion < upgradeVersion;
        }

        /// <summary>
        /// Writes the task as the workflow file does: the type attribute, then the task element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            new TaskSerializer(this).WriteXml(writer);
        }

        // A serializer made with a root attribute is a new assembly that is never unloaded, so it is made once.
        private static readonly XmlSerializer CloneSerializer = new XmlSerializer(typeof(TaskSerializer), new XmlRootAttribute("Task"));

        /// <summary>
        /// Makes a deep copy through the workflow file format. The copy and its child tasks get new
        /// Ids, then Clone(ref) lets the task copy what is not saved.
        /// </summary>
        public Task Clone()
        {
            Task clonedTask;
            var serializer = CloneSerializer;
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, new TaskSerializer(this));
                stream.Position = 0;
                clonedTask = (TaskSerializer)serializer.Deserialize(stream);
            }
            FinishClone(this, clonedTask);
            return clonedTask;
        }

        /// <summary>
        /// Lets a task finish the copy made by Clone, for what the workflow file does not hold.
        /// </summary>
        protected virtual void Clone(ref Task clonedTask)
        {
        }

        /// <summary>
        /// Gives the copy, its task on failure and, pairwise, each of its child tasks a new Id (noted
        /// for a List&lt;Task&gt;.Clone that runs) and the original's parent, then calls the original's
        /// Clone(ref) hook.
        /// </summary>
        private static void FinishClone(Task original, Task copy)
        {
            copy.Id = Guid.NewGuid().ToString();
            if (TaskPropertyPointer.CopyIds != null)
            {
                TaskPropertyPointer.CopyIds[original.Id] = copy.Id;
            }
            copy.Parent = original.Parent;
            if (copy.OnFailure != null)
            {
                FinishClone(original.OnFailure, copy.OnFailure);
            }
            List<Task> originals = original.ChildTasks();
            List<Task> copies = copy.ChildTasks();
            for (int i = 0; originals != null && copies != null && i < copies.Count; i++)
            {
                if (copies[i] != null)
                {
                    FinishClone(originals[i], copies[i]);
                }
            }
            original.Clone(ref copy);
        }

        #endregion
    }
}
