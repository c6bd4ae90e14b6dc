/*
 * Holds a workflow's saved settings and its run-time state: an ordered task list, a schedule,
 * variables, notification and history options, and run-time references (log, progress,
 * connections, outputs). The run-time references are marked XmlIgnore so that XML serialization
 * skips them. The constructor supplies defaults, so every new instance has a fresh Id and non-null
 * collections and text fields. Category, DisplayName, Description, Browsable, ReadOnly,
 * TypeConverter and Editor attributes shape how each member appears and is edited in a property
 * grid.
 */
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Quaberia.Core
{
    [Serializable]
    public class Workflow : IWorkflow
    {
        /// <summary>
        /// A public field rather than a property; XmlIgnore keeps it out of saved XML, so a loaded
        /// workflow starts with it false from the constructor.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool ErrorFlag;

        /// <summary>
        /// Starts at a fixed non-default date, so LastRan is never DateTime.MinValue before it is
        /// first assigned.
        /// </summary>
        private DateTime _lastRan = new DateTime(1753, 01, 01);
        /// <summary>
        /// Initialised here so that Tasks is non-null even before the constructor body runs.
        /// </summary>
        private List<Task> _tasks = new List<Task>();

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and runs it before reading
        /// elements, so these assignments act as defaults for anything missing from the saved XML.
        /// </summary>
        public Workflow()
        {
            Schedule = new Schedule();
            // A new Guid string is made for every instance; a value read from XML replaces it on
            // load.
            Id = Guid.NewGuid().ToString();
            Variables = new List<Variable>();
            ContextVariables = new List<Variable>();
            Description = string.Empty;
            Documentation = string.Empty;
            ShowHelp = false;
            UseMutex = true;
            EmailReport = SendReport.Never;
            EmailReportAddresses = string.Empty;
            EmailLog = SendLog.OnFailure;
            ErrorFlag = false;
            // Version(1, 0, 0).ToString() gives "1.0.0", stored as a plain string.
            Version = new Version(1, 0, 0).ToString();
            LogHouseKeeping = new LogHouseKeepingSettings();
            // With ShouldResume true and Resume false, a new workflow allows resuming after a
            // failure but does not resume on its next run unless Resume is set.
            ShouldResume = true;
            Resume = false;
        }

        #region Enums
        /// <summary>
        /// XmlSerializer writes enum values by name, so renaming a member stops saved files from
        /// loading; reordering changes only the underlying numbers 0 to 3.
        /// </summary>
        public enum SendReport
        {
            Never,
            Always,
            OnFailure,
            OnErrorFlag
        }

        /// <summary>
        /// Has the same members as SendReport but is a separate type, so the two settings cannot be
        /// assigned to each other without a cast.
        /// </summary>
        public enum SendLog
        {
            Never,
            Always,
            OnFailure,
            OnErrorFlag
        }
        #endregion

        #region Properties

        [Category("Workflow Settings")]
        [DisplayName("Last Ran")]
        [Description("Time the task last ran.")]
        public DateTime LastRan
        {
            get { return _lastRan; }
            set { _lastRan = value; }

        }

        [Category("Workflow Settings")]
        [DisplayName("Resume Workflow on Failure")]
        [Description("If the workflow fails, should it pick up from that task the next time it runs. The 'Can Resume from Failure' option is configured at the task level.")]
        public bool ShouldResume { get; set; }

        [Category("Workflow Settings")]
        [DisplayName("Resume Workflow Next Run")]
        [Description("If set to true, the workflow will attempt to find the appropriate task in the workflow to resume from.")]
        public bool Resume { get; set; }

        /// <summary>
        /// This is run-time only and never saved, so it is null after loading.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public QuaberiaObject PreviousOutput { get; set; }

        /// <summary>
        /// The last output of the task list that ran last, kept when the run clears PreviousOutput.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public QuaberiaObject LastOutput { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool ElseFlag { get; set; }

        [Category("Workflow Settings")]
        [DisplayName("Last Result")]
        [Description("The last result of the task.")]
        public ResultCode LastResult { get; set; }

        /// <summary>
        /// Hidden from the grid and edited elsewhere; each list item is written as a "Task"
        /// element, with TaskSerializer given as the item type.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(TaskConverter))]
        [XmlArrayItem("Task", typeof(TaskSerializer))]
        public List<Task> Tasks
        {
            get { return _tasks; }
            set { _tasks = value; }
        }

        [Browsable(false)]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// ReadOnly affects only the property grid; code and deserialization can still set it.
        /// </summary>
        [Category("Workflow Settings")]
        [ReadOnly(true)]
        public string Id { get; set; }

        [Category("Workflow Settings")]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        public List<Variable> Variables { get; set; }

        /// <summary>
        /// Hidden from the grid but still saved, unlike the XmlIgnore members.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(VariableCollectionTypeConverter))]
        [Editor(typeof(VariableTypeEditor), typeof(UITypeEditor))]
        public List<Variable> ContextVariables { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public object Object { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Connection PrimaryContextConnection { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Connection SecondaryContextConnection { get; set; }

        [Category("Workflow Settings")]
        [Description("Read only setting shows the name given the last time the workflow was saved.")]
        [ReadOnly(true)]
        public string Name { get; set; }

        [Category("Workflow Settings")]
        [Description("Short description for this workflow")]
        public string Description { get; set; }

        [Category("Workflow Settings")]
        [Description("Documentation for the workflow in HTML format which can be displayed when the Workflow is first loaded.")]
        public string Documentation { get; set; }

        [Category("Workflow Settings")]
        [DisplayName("Show Help on Startup")]
        [Description("Set this to True if the workflow should display the documentation when it is loaded.")]
        public bool ShowHelp { get; set; }

        [Category("Workflow Settings")]
        [DisplayName("Use Mutex")]
        [Description("Set this to True to prevent more than one instance of this workflow running simultaniously.")]
        public bool UseMutex { get; set; }

        [Category("Notification Settings")]
        [DisplayName("Email Workflow Report")]
        [Description("Choose when you would like to be sent an email containing the report for this workflow.")]
        public SendReport EmailReport { get; set; }

        [Category("Notification Settings")]
        [DisplayName("Email Reports To")]
        [Description("The email addresses to send the workflow and connection reports to.")]
        public string EmailReportAddresses { get; set; }

        [Category("Notification Settings")]
        [DisplayName("Include Workflow Log")]
        [Description("Choose when you would like the log to be included in the workflow report email.")]
        public SendLog EmailLog { get; set; }

        /// <summary>
        /// Progress, Log, Reporting and ConnectionService are not saved, so they must be assigned
        /// again after each load before anything reads them.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public IProgress Progress { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public ILog Log { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public ReportingService Reporting { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public IConnectionService ConnectionService { get; set; }

        /// <summary>
        /// Holds the "1.0.0" default until another value is assigned or read from XML.
        /// </summary>
        [Category("Workflow Settings")]
        [ReadOnly(true)]
        [Description("The version of Quaberia this workflow was last saved by.")]
        public string Version { get; set; }

        /// <summary>
        /// ExpandableObjectConverter lets the grid expand the nested settings object in place.
        /// </summary>
        [Category("Workflow Settings")]
        [DisplayName("History House Keeping")]
        [Description("Settings for how long to retain entries in the workflow history.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public LogHouseKeepingSettings LogHouseKeeping { get; set; }

        [Category("Workflow Settings")]
        [DisplayName("Working Directory")]
        [Description("The relative path to the workflow's data directory.")]
        [ReadOnly(true)]
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// This value is saved, and IsTemporary depends on it.
        /// </summary>
        [Browsable(false)]
        public string FilePath { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool IsTemporary
        {
            // It is true for null, empty or whitespace-only paths; for example, a FilePath of "  "
            // counts as temporary.
            get { return string.IsNullOrWhiteSpace(FilePath); }
        }

        #endregion Properties

        public override string ToString()
        {
            // For example, a workflow with three tasks gives "Workflow: 3 Tasks".
            return string.Format("Workflow: {0} Tasks", Tasks.Count);
        }
    }
}
