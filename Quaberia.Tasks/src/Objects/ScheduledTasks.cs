using System;
using System.Collections.Generic;
using WTS = Microsoft.Win32.TaskScheduler;

#pragma warning disable 1591

namespace Quaberia.Tasks.Objects
{
    /// <summary>
    /// The scheduled tasks of this machine, by name, in the root folder of the Windows Task
    /// Scheduler.
    /// </summary>
    public class ScheduledTasks : IDisposable
    {
        private readonly WTS.TaskService _service = new WTS.TaskService();

        /// <summary>
        /// The task with this name, or null when there is none.
        /// </summary>
        public Task OpenTask(string name)
        {
            WTS.Task task = _service.GetTask(name);
            return task == null ? null : new Task(_service, name, task.Definition);
        }

        /// <summary>
        /// A new task, registered under the name when it is saved.
        /// </summary>
        public Task CreateTask(string name)
        {
            return new Task(_service, name, _service.NewTask());
        }

        public void DeleteTask(string name)
        {
            _service.RootFolder.DeleteTask(name, false);
        }

        public void Dispose()
        {
            _service.Dispose();
        }
    }

    /// <summary>
    /// A scheduled task: the program it starts, with its triggers. Save registers it.
    /// </summary>
    public class Task
    {
        private readonly WTS.TaskService _service;
        private readonly string _name;
        private WTS.TaskDefinition _definition;
        private string _user;
        private string _password;

        internal Task(WTS.TaskService service, string name, WTS.TaskDefinition definition)
        {
            _service = service;
            _name = name;
            _definition = definition;
            Triggers = new TriggerList();
        }

        public TriggerList Triggers { get; private set; }

        public string ApplicationName { get; set; }

        public string WorkingDirectory { get; set; }

        public string Parameters { get; set; }

        public string Comment { get; set; }

        public TimeSpan MaxRunTime { get; set; }

        /// <summary>
        /// An empty user name runs the task as the user logged on; otherwise it runs as this
        /// account, whose password is stored with the task.
        /// </summary>
        public void SetAccountInformation(string user, string password)
        {
            _user = user;
            _password = password;
        }

        public void Save()
        {
            _definition.Actions.Clear();
            _definition.Actions.Add(new WTS.ExecAction(ApplicationName, Parameters, WorkingDirectory));
            _definition.RegistrationInfo.Description = Comment;
            _definition.Settings.ExecutionTimeLimit = MaxRunTime;
            _definition.Triggers.Clear();
            foreach (Trigger trigger in Triggers)
            {
                _definition.Triggers.Add(trigger.ToSchedulerTrigger());
            }
            bool hasUser = !string.IsNullOrEmpty(_user);
            _service.RootFolder.RegisterTaskDefinition(_name, _definition, WTS.TaskCreation.CreateOrUpdate, hasUser ? _user : null, hasUser ? _password : null, hasUser ? WTS.TaskLogonType.Password : WTS.TaskLogonType.InteractiveToken);
        }

        public void Close()
        {
            _definition = null;
        }
    }

    public class TriggerList : List<Trigger>
    {
    }

    public enum TaskTriggerType
    {
        TIME_TRIGGER_ONCE,
        TIME_TRIGGER_DAILY,
        EVENT_TRIGGER_ON_IDLE,
        EVENT_TRIGGER_AT_SYSTEMSTART,
        EVENT_TRIGGER_AT_LOGON
    }

    /// <summary>
    /// The settings of one trigger.
    /// </summary>
    public struct TaskTrigger
    {
        public TaskTriggerType Type;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public short StartHour;
        public short StartMinute;
        public int DurationMinutes;
        public int IntervalMinutes;
    }

    /// <summary>
    /// A trigger held elsewhere, whose settings a Trigger can take on.
    /// </summary>
    public interface ITaskTrigger
    {
        TaskTrigger GetTrigger();
    }

    /// <summary>
    /// When a scheduled task starts. BeginDate gives the first day and the start hour and minute
    /// the time of day.
    /// </summary>
    public abstract class Trigger
    {
        internal TaskTrigger taskTrigger;

        protected Trigger()
        {
            taskTrigger.BeginDate = DateTime.Today;
        }

        internal Trigger(ITaskTrigger iTrigger)
        {
            taskTrigger = iTrigger.GetTrigger();
        }

        public DateTime BeginDate
        {
            get { return taskTrigger.BeginDate; }
            set { taskTrigger.BeginDate = value; }
        }

        public DateTime EndDate
        {
            get { return taskTrigger.EndDate ?? DateTime.MinValue; }
            set { taskTrigger.EndDate = value; }
        }

        public int DurationMinutes
        {
            get { return taskTrigger.DurationMinutes; }
            set { taskTrigger.DurationMinutes = value; }
        }

        public int IntervalMinutes
        {
            get { return taskTrigger.IntervalMinutes; }
            set { taskTrigger.IntervalMinutes = value; }
        }

        internal WTS.Trigger ToSchedulerTrigger()
        {
            WTS.Trigger trigger;
            switch (taskTrigger.Type)
            {
                case TaskTriggerType.TIME_TRIGGER_ONCE:
                    trigger = new WTS.TimeTrigger();
                    break;
                case TaskTriggerType.TIME_TRIGGER_DAILY:
                    trigger = new WTS.DailyTrigger();
                    break;
                case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
                    return new WTS.IdleTrigger();
                case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
                    return new WTS.BootTrigger();
                default:
                    return new WTS.LogonTrigger();
            }
            trigger.StartBoundary = taskTrigger.BeginDate.Date.AddHours(taskTrigger.StartHour).AddMinutes(taskTrigger.StartMinute);
            if (taskTrigger.EndDate.HasValue)
            {
                trigger.EndBoundary = taskTrigger.EndDate.Value;
            }
            if (taskTrigger.IntervalMinutes > 0)
            {
                trigger.Repetition.Interval = TimeSpan.FromMinutes(taskTrigger.IntervalMinutes);
                trigger.Repetition.Duration = TimeSpan.FromMinutes(taskTrigger.DurationMinutes);
            }
            return trigger;
        }
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short hour, short minutes)
        {
            taskTrigger.Type = TaskTriggerType.TIME_TRIGGER_DAILY;
            taskTrigger.StartHour = hour;
            taskTrigger.StartMinute = minutes;
        }
    }

    public class RunOnceTrigger : Trigger
    {
        public RunOnceTrigger(DateTime runDateTime)
        {
            taskTrigger.Type = TaskTriggerType.TIME_TRIGGER_ONCE;
            taskTrigger.BeginDate = runDateTime.Date;
            taskTrigger.StartHour = (short)runDateTime.Hour;
            taskTrigger.StartMinute = (short)runDateTime.Minute;
        }
    }
}
