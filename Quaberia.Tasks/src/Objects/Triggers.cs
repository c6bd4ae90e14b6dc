/*
 * Three Trigger subclasses each fix one event type. Their public constructors set taskTrigger.Type
 * to idle, system start or logon. Their internal constructors wrap an existing ITaskTrigger
 * through the base class and leave its type unchanged.
 */
using System;

#pragma warning disable 1591

namespace Quaberia.Tasks.Objects
{
    public class OnIdleTrigger : Trigger
    {
        public OnIdleTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_ON_IDLE;
        }

        internal OnIdleTrigger(ITaskTrigger iTrigger) : base(iTrigger) { }
    }

    public class OnSystemStartTrigger : Trigger
    {
        public OnSystemStartTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART;
        }

        internal OnSystemStartTrigger(ITaskTrigger iTrigger) : base(iTrigger) { }
    }

    public class OnLogonTrigger : Trigger
    {
        public OnLogonTrigger()
        {
            taskTrigger.Type = TaskTriggerType.EVENT_TRIGGER_AT_LOGON;
        }

        internal OnLogonTrigger(ITaskTrigger iTrigger) : base(iTrigger) { }
    }
}
