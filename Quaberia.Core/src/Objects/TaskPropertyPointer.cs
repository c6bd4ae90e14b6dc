using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Quaberia.Core.Extensions;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Points at one property of one task in a workflow; TaskName and PropertyFriendlyName are only
    /// for display.
    /// </summary>
    [Serializable()]
    public class TaskPropertyPointer
    {
        /// <summary>
        /// While a List&lt;Task&gt;.Clone runs on this thread: the pointers that it creates (those of
        /// the copies' settings), and the Id of each task's copy by the original's Id.
        /// </summary>
        [ThreadStatic] internal static List<TaskPropertyPointer> Created;
        [ThreadStatic] internal static Dictionary<string, string> CopyIds;

        public TaskPropertyPointer()
        {
            Created?.Add(this);
        }

        public String TaskId { get; set; }
        public String PropertyName { get; set; }
        public String TaskName { get; set; }
        public String PropertyFriendlyName { get; set; }
        public bool IsSet => !String.IsNullOrEmpty(TaskId) && !String.IsNullOrEmpty(PropertyName);

        /// <summary>
        /// Returns an empty QuaberiaObject when the pointer is unset, the task is not in the
        /// workflow, or the property does not exist.
        /// </summary>
        public QuaberiaObject GetPropertyValue(Workflow workflow)
        {
            var value = new QuaberiaObject();

            if (IsSet)
            {
                var task = workflow.Tasks.GetTaskById(TaskId);
                if (task != null)
                {
                    var propInfo = task.GetType().GetProperty(PropertyName);
                    if (propInfo != null)
                    {
                        var propValue = propInfo.GetValue(task);
                        // Always convert to a QuaberiaObject in case the property pointers object of the calling
                        // object is static or Task
                        if (propValue is QuaberiaObject)
                        {
                            value = (QuaberiaObject)propValue;
                        }
                        else
                        {
                            // Any other value is wrapped as a static value of its string form; a
                            // null property gives null text.
                            value = new QuaberiaObject(QuaberiaObjectType.StaticValue, propValue?.ToString());
                        }
                    }
                }
            }
            return value;
        }

        public override string ToString()
        {
            if (IsSet)
            {
                return $"({TaskName} > {PropertyFriendlyName})";
            }
            else
            {
                return String.Empty;
            }
        }
    }
}
