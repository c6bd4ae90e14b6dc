// Stand-in for Microsoft.Win32.TaskScheduler (the TaskScheduler package), which talks only to the
// Windows Task Scheduler service that this machine lacks. Each registered task is kept, by its
// folder path, as its definition's task XML (the Task Scheduler's schema): one file per task, in a
// directory per task folder, under the folder named by the TASK_SCHEDULER_FOLDER environment
// variable (by default "Task Scheduler" in the user's application data). NextRunTime is worked out
// from the triggers, but nothing is run at those times (this is not a scheduler), so LastRunTime
// stays empty.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IOPath = System.IO.Path;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskLogonType { None, Password, S4U, InteractiveToken, Group, ServiceAccount, InteractiveTokenOrPassword }

    public enum TaskRunLevel { LUA, Highest }

    /// <summary>Written as the task XML's version 1.n, n being the value.</summary>
    public enum TaskCompatibility { AT, V1, V2, V2_1, V2_2, V2_3 }

    public enum TaskCreation { Create = 2, Update = 4, CreateOrUpdate = 6 }

    /// <summary>The tasks of this machine, kept in the store folder.</summary>
    public class TaskService : IDisposable
    {
        internal static string StoreFolder => Environment.GetEnvironmentVariable("TASK_SCHEDULER_FOLDER") ?? IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Task Scheduler");

        /// <summary>The file or directory of a task or folder path ("\A\B", or with '/').</summary>
        internal static string StorePath(string path)
        {
            return IOPath.Combine(new[] { StoreFolder }.Concat(path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        public Version HighestSupportedVersion => new Version(1, (int)TaskCompatibility.V2_3);

        public TaskFolder RootFolder => new TaskFolder(this, "\\");

        /// <summary>The task registered at the path, or null.</summary>
        public Task GetTask(string taskPath)
        {
            var task = new Task(this, RootFolder.Combine(taskPath));
            return File.Exists(StorePath(task.Path)) ? task : null;
        }

        public TaskFolder GetFolder(string folderPath)
        {
            var path = RootFolder.Combine(folderPath);
            if (!Directory.Exists(StorePath(path))) throw new FileNotFoundException("The task folder does not exist: " + path);
            return new TaskFolder(this, path);
        }

        public TaskDefinition NewTask() => new TaskDefinition();

        /// <summary>Registers a task of one trigger and one action at once.</summary>
        public Task AddTask(string path, Trigger trigger, Action action, string userId = null, string password = null, TaskLogonType logonType = TaskLogonType.InteractiveToken, string description = null)
        {
            var definition = NewTask();
            definition.Triggers.Add(trigger);
            definition.Actions.Add(action);
            definition.RegistrationInfo.Description = description;
            return RootFolder.RegisterTaskDefinition(path, definition, TaskCreation.CreateOrUpdate, userId, password, logonType);
        }

        public void Dispose() { }
    }

    /// <summary>A folder of tasks: a directory of the store.</summary>
    public class TaskFolder
    {
        private readonly TaskService _service;

        internal TaskFolder(TaskService service, string path)
        {
            _service = service;
            Path = path;
        }

        public string Path { get; }

        public string Name => Path == "\\" ? Path : Path.Substring(Path.LastIndexOf('\\') + 1);

        public TaskFolder Parent => Path == "\\" ? null : new TaskFolder(_service, Path.Substring(0, Math.Max(1, Path.LastIndexOf('\\'))));

        public Task[] Tasks => Directory.GetFiles(TaskService.StorePath(Path)).OrderBy(f => f).Select(f => new Task(_service, Combine(IOPath.GetFileName(f)))).ToArray();

        public TaskFolder[] SubFolders => Directory.GetDirectories(TaskService.StorePath(Path)).OrderBy(d => d).Select(d => new TaskFolder(_service, Combine(IOPath.GetFileName(d)))).ToArray();

        /// <summary>The full path of a path below this folder (or of a full path, starting with '\').</summary>
        internal string Combine(string path)
        {
            var parts = path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return "\\" + string.Join("\\", (path.StartsWith("\\") ? parts : Path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Concat(parts)).ToArray());
        }

        /// <summary>Keeps the task XML at the path, making its folders.</summary>
        public Task RegisterTask(string path, string xmlText)
        {
            var task = new Task(_service, Combine(path));
            var file = TaskService.StorePath(task.Path);
            Directory.CreateDirectory(IOPath.GetDirectoryName(file));
            File.WriteAllText(file, new TaskDefinition(xmlText).XmlText);
            return task;
        }

        /// <summary>Registers the definition to run as the account (the current user if none is named); the password is not kept, as nothing is run.</summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType = TaskCreation.CreateOrUpdate, string userId = null, string password = null, TaskLogonType logonType = TaskLogonType.S4U, string sddl = null)
        {
            definition.Principal.UserId = userId ?? definition.Principal.UserId ?? Environment.UserName;
            definition.Principal.LogonType = logonType;
            return RegisterTask(path, definition.XmlText);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            var file = TaskService.StorePath(Combine(name));
            if (File.Exists(file)) File.Delete(file);
            else if (exceptionOnNotExists) throw new FileNotFoundException("The task does not exist: " + Combine(name));
        }

        /// <summary>Deletes an empty folder; one that holds tasks or folders is refused (IOException), as by the Task Scheduler.</summary>
        public void DeleteFolder(string subFolderName, bool exceptionOnNotExists = true)
        {
            var directory = TaskService.StorePath(Combine(subFolderName));
            if (Directory.Exists(directory)) Directory.Delete(directory);
            else if (exceptionOnNotExists) throw new FileNotFoundException("The task folder does not exist: " + Combine(subFolderName));
        }
    }

    /// <summary>A registered task; its definition is read from the store once, and changed in memory until registered again.</summary>
    public class Task
    {
        private readonly TaskService _service;
        private TaskDefinition _definition;

        internal Task(TaskService service, string path)
        {
            _service = service;
            Path = path;
        }

        public string Path { get; }

        public string Name => Path.Substring(Path.LastIndexOf('\\') + 1);

        public TaskFolder Folder => new TaskFolder(_service, Path.Substring(0, Math.Max(1, Path.LastIndexOf('\\'))));

        /// <summary>The registered task XML.</summary>
        public string Xml => File.ReadAllText(TaskService.StorePath(Path));

        public TaskDefinition Definition => _definition ?? (_definition = new TaskDefinition(Xml));

        /// <summary>The first time after now that an enabled trigger fires; MinValue when none will.</summary>
        public DateTime NextRunTime
        {
            get
            {
                var next = Definition.Settings.Enabled ? Definition.Triggers.Select(t => t.NextAfter(DateTime.Now)).DefaultIfEmpty(DateTime.MaxValue).Min() : DateTime.MaxValue;
                return next == DateTime.MaxValue ? DateTime.MinValue : next;
            }
        }

        /// <summary>Nothing is run here.</summary>
        public DateTime LastRunTime => DateTime.MinValue;

        /// <summary>SCHED_S_TASK_HAS_NOT_RUN.</summary>
        public int LastTaskResult => 0x41303;

        public void RegisterChanges()
        {
            Folder.RegisterTask(Name, Definition.XmlText);
        }
    }

    /// <summary>A task's definition, read from and written as task XML.</summary>
    public class TaskDefinition
    {
        internal static readonly XNamespace Ns = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        // Task XML priorities 0-10, by the process priority each stands for; a priority is written as its first.
        private static readonly ProcessPriorityClass[] Priorities = { ProcessPriorityClass.RealTime, ProcessPriorityClass.High, ProcessPriorityClass.AboveNormal, ProcessPriorityClass.AboveNormal, ProcessPriorityClass.Normal, ProcessPriorityClass.Normal, ProcessPriorityClass.Normal, ProcessPriorityClass.BelowNormal, ProcessPriorityClass.BelowNormal, ProcessPriorityClass.Idle, ProcessPriorityClass.Idle };

        internal TaskDefinition() { }

        internal TaskDefinition(string xmlText)
        {
            XmlText = xmlText;
        }

        public TaskRegistrationInfo RegistrationInfo { get; private set; } = new TaskRegistrationInfo();

        public TriggerCollection Triggers { get; } = new TriggerCollection();

        public TaskPrincipal Principal { get; private set; } = new TaskPrincipal();

        public TaskSettings Settings { get; private set; } = new TaskSettings();

        public ActionCollection Actions { get; } = new ActionCollection();

        /// <summary>Run levels and principals need the Task Scheduler 2.0.</summary>
        public TaskCompatibility LowestSupportedVersion => TaskCompatibility.V2;

        public string XmlText
        {
            get
            {
                return new XElement(Ns + "Task", new XAttribute("version", "1." + (int)Settings.Compatibility),
                    new XElement(Ns + "RegistrationInfo", RegistrationInfo.Date == DateTime.MinValue ? null : new XElement(Ns + "Date", RegistrationInfo.Date.ToString("s")), Element("Author", RegistrationInfo.Author), Element("Description", RegistrationInfo.Description)),
                    new XElement(Ns + "Triggers", Triggers.Select(t => t.ToXml())),
                    new XElement(Ns + "Principals", new XElement(Ns + "Principal", new XAttribute("id", "Author"), Element("UserId", Principal.UserId), Element("LogonType", Principal.LogonType), Element("RunLevel", Principal.RunLevel == TaskRunLevel.Highest ? "HighestAvailable" : "LeastPrivilege"))),
                    new XElement(Ns + "Settings", Element("DisallowStartIfOnBatteries", Settings.DisallowStartIfOnBatteries), Element("Enabled", Settings.Enabled), Element("ExecutionTimeLimit", Settings.ExecutionTimeLimit), Element("Priority", Array.IndexOf(Priorities, Settings.Priority))),
                    new XElement(Ns + "Actions", new XAttribute("Context", "Author"), Actions.OfType<ExecAction>().Select(a => new XElement(Ns + "Exec", Element("Command", a.Path), Element("Arguments", a.Arguments), Element("WorkingDirectory", a.WorkingDirectory))))).ToString();
            }
            set
            {
                var task = XElement.Parse(value);
                var info = task.Element(Ns + "RegistrationInfo");
                RegistrationInfo = new TaskRegistrationInfo { Date = (DateTime?)info?.Element(Ns + "Date") ?? DateTime.MinValue, Author = (string)info?.Element(Ns + "Author"), Description = (string)info?.Element(Ns + "Description") };
                var principal = task.Element(Ns + "Principals")?.Element(Ns + "Principal");
                Principal = new TaskPrincipal { UserId = (string)principal?.Element(Ns + "UserId"), LogonType = (TaskLogonType)Enum.Parse(typeof(TaskLogonType), (string)principal?.Element(Ns + "LogonType") ?? "InteractiveToken"), RunLevel = (string)principal?.Element(Ns + "RunLevel") == "HighestAvailable" ? TaskRunLevel.Highest : TaskRunLevel.LUA };
                var settings = task.Element(Ns + "Settings");
                Settings = new TaskSettings
                {
                    Compatibility = (TaskCompatibility)new Version((string)task.Attribute("version") ?? "1.2").Minor,
                    DisallowStartIfOnBatteries = (bool?)settings?.Element(Ns + "DisallowStartIfOnBatteries") ?? true,
                    Enabled = (bool?)settings?.Element(Ns + "Enabled") ?? true,
                    ExecutionTimeLimit = (TimeSpan?)settings?.Element(Ns + "ExecutionTimeLimit") ?? TimeSpan.FromHours(72),
                    Priority = Priorities[(int?)settings?.Element(Ns + "Priority") ?? 7]
                };
                Triggers.Clear();
                foreach (var trigger in task.Element(Ns + "Triggers")?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    Triggers.Add(Trigger.FromXml(trigger));
                }
                Actions.Clear();
                foreach (var exec in task.Element(Ns + "Actions")?.Elements(Ns + "Exec") ?? Enumerable.Empty<XElement>())
                {
                    Actions.Add(new ExecAction((string)exec.Element(Ns + "Command"), (string)exec.Element(Ns + "Arguments"), (string)exec.Element(Ns + "WorkingDirectory")));
                }
            }
        }

        internal static XElement Element(string name, object value) => value == null ? null : new XElement(Ns + name, value);
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TaskRegistrationInfo
    {
        public string Author { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TaskPrincipal
    {
        public string UserId { get; set; }

        public TaskLogonType LogonType { get; set; } = TaskLogonType.InteractiveToken;

        public TaskRunLevel RunLevel { get; set; }

        public override string ToString() => UserId;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TaskSettings
    {
        public bool Enabled { get; set; } = true;

        public bool DisallowStartIfOnBatteries { get; set; } = true;

        public TaskCompatibility Compatibility { get; set; } = TaskCompatibility.V2;

        public ProcessPriorityClass Priority { get; set; } = ProcessPriorityClass.BelowNormal;

        /// <summary>Zero: no limit.</summary>
        public TimeSpan ExecutionTimeLimit { get; set; } = TimeSpan.FromHours(72);
    }

    public class ActionCollection : Collection<Action>
    {
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class Action
    {
    }

    /// <summary>Starts a program.</summary>
    public class ExecAction : Action
    {
        public ExecAction(string path = null, string arguments = null, string workingDirectory = null)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }
    }

    public class TriggerCollection : Collection<Trigger>
    {
        public override string ToString() => Count == 0 ? string.Empty : Count == 1 ? this[0].ToString() : "Multiple triggers defined";
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RepetitionPattern
    {
        public TimeSpan Interval { get; set; }

        /// <summary>Zero: repeated without end.</summary>
        public TimeSpan Duration { get; set; }
    }

    /// <summary>When a task starts. The time triggers start at StartBoundary (a daily one each DaysInterval days), repeated each Repetition.Interval for its Duration.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class Trigger
    {
        public bool Enabled { get; set; } = true;

        public DateTime StartBoundary { get; set; } = DateTime.Now;

        public DateTime EndBoundary { get; set; } = DateTime.MaxValue;

        public RepetitionPattern Repetition { get; } = new RepetitionPattern();

        internal virtual string ElementName => GetType().Name;

        /// <summary>The days between starts; zero for one start.</summary>
        internal virtual TimeSpan Period => TimeSpan.Zero;

        internal virtual bool Timed => true;

        /// <summary>The first start after the time; MaxValue when there is none.</summary>
        internal DateTime NextAfter(DateTime now)
        {
            if (!Enabled || !Timed) return DateTime.MaxValue;
            var start = StartBoundary;
            if (Period > TimeSpan.Zero && start < now)
            {
                start = start.AddTicks((now - start).Ticks / Period.Ticks * Period.Ticks);
            }
            var next = DateTime.MaxValue;
            foreach (var day in Period > TimeSpan.Zero ? new[] { start, start + Period } : new[] { start })
            {
                var run = day > now || Repetition.Interval == TimeSpan.Zero ? day : day.AddTicks(((now - day).Ticks / Repetition.Interval.Ticks + 1) * Repetition.Interval.Ticks);
                if (run > now && run <= EndBoundary && (Repetition.Duration == TimeSpan.Zero || run - day <= Repetition.Duration) && run < next) next = run;
            }
            return next;
        }

        internal XElement ToXml()
        {
            return new XElement(TaskDefinition.Ns + ElementName, TaskDefinition.Element("Enabled", Enabled),
                Timed ? TaskDefinition.Element("StartBoundary", StartBoundary.ToString("s")) : null,
                EndBoundary == DateTime.MaxValue ? null : TaskDefinition.Element("EndBoundary", EndBoundary.ToString("s")),
                Repetition.Interval == TimeSpan.Zero ? null : new XElement(TaskDefinition.Ns + "Repetition", TaskDefinition.Element("Interval", Repetition.Interval), Repetition.Duration == TimeSpan.Zero ? null : TaskDefinition.Element("Duration", Repetition.Duration)),
                this is DailyTrigger daily ? new XElement(TaskDefinition.Ns + "ScheduleByDay", TaskDefinition.Element("DaysInterval", daily.DaysInterval)) : null);
        }

        internal static Trigger FromXml(XElement element)
        {
            Trigger trigger;
            switch (element.Name.LocalName)
            {
                case "TimeTrigger": trigger = new TimeTrigger(); break;
                case "CalendarTrigger": trigger = new DailyTrigger((short?)(int?)element.Element(TaskDefinition.Ns + "ScheduleByDay")?.Element(TaskDefinition.Ns + "DaysInterval") ?? 1); break;
                case "IdleTrigger": trigger = new IdleTrigger(); break;
                case "BootTrigger": trigger = new BootTrigger(); break;
                case "LogonTrigger": trigger = new LogonTrigger(); break;
                default: throw new NotSupportedException("Triggers of the kind " + element.Name.LocalName + " are not read here.");
            }
            trigger.Enabled = (bool?)element.Element(TaskDefinition.Ns + "Enabled") ?? true;
            trigger.StartBoundary = (DateTime?)element.Element(TaskDefinition.Ns + "StartBoundary") ?? DateTime.MinValue;
            trigger.EndBoundary = (DateTime?)element.Element(TaskDefinition.Ns + "EndBoundary") ?? DateTime.MaxValue;
            var repetition = element.Element(TaskDefinition.Ns + "Repetition");
            trigger.Repetition.Interval = (TimeSpan?)repetition?.Element(TaskDefinition.Ns + "Interval") ?? TimeSpan.Zero;
            trigger.Repetition.Duration = (TimeSpan?)repetition?.Element(TaskDefinition.Ns + "Duration") ?? TimeSpan.Zero;
            return trigger;
        }

        public override string ToString()
        {
            return Repetition.Interval == TimeSpan.Zero ? Describe() : string.Format("{0} - After triggered, repeat every {1} {2}.", Describe(), Span(Repetition.Interval), Repetition.Duration == TimeSpan.Zero ? "indefinitely" : "for a duration of " + Span(Repetition.Duration));
        }

        internal abstract string Describe();

        private static string Span(TimeSpan span) => span.TotalMinutes < 60 ? span.TotalMinutes + " minutes" : span.TotalHours < 24 ? span.TotalHours + " hours" : span.TotalDays + " days";
    }

    /// <summary>Starts once, at StartBoundary.</summary>
    public class TimeTrigger : Trigger
    {
        internal override string Describe() => string.Format("At {0:t} on {0:d}", StartBoundary);
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short daysInterval = 1)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; }

        internal override string ElementName => "CalendarTrigger";

        internal override TimeSpan Period => TimeSpan.FromDays(DaysInterval);

        internal override string Describe() => DaysInterval == 1 ? string.Format("At {0:t} every day", StartBoundary) : string.Format("At {0:t} every {1} days", StartBoundary, DaysInterval);
    }

    public class IdleTrigger : Trigger
    {
        internal override bool Timed => false;

        internal override string Describe() => "When computer is idle";
    }

    public class BootTrigger : Trigger
    {
        internal override bool Timed => false;

        internal override string Describe() => "At system startup";
    }

    public class LogonTrigger : Trigger
    {
        internal override bool Timed => false;

        internal override string Describe() => "At log on of any user";
    }
}
