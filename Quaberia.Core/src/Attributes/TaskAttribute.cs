using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute that assigns a connection to a group/type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskAttribute : Attribute
    {
        private string _name;
        private string _taskType;

        /// <summary>
        /// The task type defaults to "Workflow" when only a name is supplied.
        /// </summary>
        public TaskAttribute(string name, string taskType = "Workflow")
        {
            _name = name;
            _taskType = taskType;
        }

        /// <summary>
        /// The name of the type.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The category of the type.
        /// </summary>
        public string TaskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }
    }

}
