/*
 * Creates or updates an operating-system scheduled task from the Schedule settings and returns the
 * schedule name as output. RunInternal opens the task by name or creates it. SetupSchedule then
 * fills in the program, account, run limit and one trigger, and saves the task. The current run's
 * log and progress are kept in fields because SetupSchedule needs them for its cleanup step. If
 * the save fails, the named task is removed and the error passes back to RunInternal, which
 * records Fail.
 */
namespace Quaberia.Tasks
{
    using System;
    using System.CodeDom;
    using System.Threading.Tasks;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Tasks.Objects;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    [Serializable]
    public class CreateScheduledTask : Core.Task
    {
        public Core.Objects.Schedule Schedule { get; set; }        

        [System.Xml.Serialization.XmlIgnore]
        private ILog _log;
        [System.Xml.Serialization.XmlIgnore]
        private IProgress _progress;

        public CreateScheduledTask()
        {
            this.Schedule = new Core.Objects.Schedule();
        }

        protected override global::Quaberia.Core.Objects.QuaberiaObject RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            _log = log;
            _progress = progress;

            ScheduledTasks scheduledTasks = new ScheduledTasks();
            try
            {
                Objects.Task st = scheduledTasks.OpenTask(this.Schedule.Name);
                if (st != null)
                {
                    // An existing task keeps its entry but loses its old triggers, so the single
                    // trigger added by SetupSchedule replaces them rather than joining them.
                    st.Triggers.Clear();
                    SetupSchedule(ref st);
                }
                else
                {
                    st = scheduledTasks.CreateTask(this.Schedule.Name);
                    SetupSchedule(ref st);
                }                
                // SetupSchedule rethrows a Save error after its cleanup, so reaching here means the
                // task was saved.
                output.Type = Core.Objects.QuaberiaObjectType.StaticValue;
                output.Value = this.Schedule.Name;
                this.LastResult = Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            finally
            {
                scheduledTasks.Dispose();
            }
            progress.Complete();
            return output;
        }

        private void SetupSchedule(ref Objects.Task task)
        {
            task.ApplicationName = this.Schedule.ApplicationName;
            task.WorkingDirectory = System.IO.Path.GetDirectoryName(this.Schedule.ApplicationName);
            task.Parameters = this.Schedule.Parameters;
            task.Comment = this.Schedule.Comment;


            // The working directory is the folder of the program path; without a domain account
            // the user is empty and the password null, otherwise the configured domain user and
            // password are used.
            if (!this.Schedule.UseDomainAccount)
            {
                task.SetAccountInformation("", null);
            }
            else
            {
                task.SetAccountInformation(this.Schedule.DomainUser, this.Schedule.DomainPassword);
            }

            // Each run is limited to 2 hours 30 minutes.
            task.MaxRunTime = new TimeSpan(2, 30, 0);

            Trigger _trigger = null;
            if (this.Schedule.Occurence == Core.Objects.ScheduleOccurence.Once)
            {
                _trigger = new RunOnceTrigger(this.Schedule.OnceDate);
            }
            else
            {
                // A positive Minutes gives a repeating trigger that starts daily at StartTime and
                // repeats every Minutes minutes for the span up to EndTime; zero or less gives one
                // daily run at OnceTime.
                if (this.Schedule.Minutes > 0)
                {
                    _trigger = new DailyTrigger((short)this.Schedule.StartTime.Hour, (short)this.Schedule.StartTime.Minute);
                    // The whole span is used; an EndTime before StartTime is taken as the next
                    // day. 09:00 to 17:30 gives 510.
                    TimeSpan ts = this.Schedule.EndTime.Subtract(this.Schedule.StartTime);
                    // For 22:00 to 02:00 the difference is minus 4 hours, and adding one day gives
                    // 240 minutes.
                    if (ts < TimeSpan.Zero) { ts = ts.Add(TimeSpan.FromDays(1)); }
                    _trigger.DurationMinutes = (int)ts.TotalMinutes;
                    _trigger.IntervalMinutes = this.Schedule.Minutes;
                }
                else
                {
                    _trigger = new DailyTrigger((short)this.Schedule.OnceTime.Hour, (short)this.Schedule.OnceTime.Minute);
                }                
                _trigger.BeginDate = this.Schedule.StartDate;
                // An unset EndDate is left at DateTime.MinValue, so the trigger gets no end date.
                if (!IsNull(this.Schedule.EndDate))
                {
                    _trigger.EndDate = this.Schedule.EndDate;
                }
                

            }
            task.Triggers.Add(_trigger);

            try
            {
                task.Save();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // The cleanup removes the task by Schedule.Name, so a failed save drops the named
                // task whether it was just created or already existed.
                RemoveScheduledTask t = new RemoveScheduledTask();
                t.Parent = this.Parent;
                t.Name = this.Name;
                t.TaskName = this.Schedule.Name;
                t.Run(_progress, _log, null);
                throw;
            }
            finally
            {
                // Close runs both after a successful save and before the rethrow.
                task.Close();
            }
        }

        private bool IsNull(DateTime dt)
        {
            // Only DateTime.MinValue, the default of an unset DateTime, counts as null.
            if (dt.CompareTo(DateTime.MinValue) == 0) { return true; }
            return false;
        }
    }
}
