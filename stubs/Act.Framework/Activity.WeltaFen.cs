// Stand-in for the Act! CRM framework (Act.Framework): activities of a standard type, as the
// WeltaFen Act! parts schedule them (stored on their Update()).
using System;

namespace Act.Framework.Activities
{
    public enum StandardActivityType
    {
        PhoneCall,
        Appointment,
        Note
    }

    /// <summary>A new activity of a standard type.</summary>
    public partial class ActivityTemplate : Activity
    {
        internal ActivityTemplate(ActFramework framework, ActRecord record) : base(framework, record) { }
    }

    public partial class ActivityManager
    {
        public ActivityTemplate CreateActivity(StandardActivityType type)
        {
            ActivityTemplate activity = new ActivityTemplate(Framework, Framework.NewRecord(Kind));
            activity.Type = new ActivityType(type.ToString());
            activity.StartTime = DateTime.Now;
            activity.EndTime = activity.StartTime;
            return activity;
        }
    }
}
