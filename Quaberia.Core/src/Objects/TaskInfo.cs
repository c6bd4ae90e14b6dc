/*
 * Describes a task: name, type, owning system, assembly and type name, the interfaces it
 * implements, and an optional help link. The parameterless constructor gives every member except
 * HelpLink an empty string, a new SystemInfo or an empty list. The other constructors store their
 * arguments as given, including nulls.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    [Serializable()]
    public class TaskInfo
    {
        public String Name { get; set; }
        /// <summary>
        /// Describes the type of task.
        /// </summary>
        /// <remarks>Values should be completed using the constants in the TaskType class.</remarks>
        public String TaskType { get; set; }
        public SystemInfo System { get; set; }
        public String AssemblyName { get; set; }
        public String TypeName { get; set; }
        public List<String> Interfaces { get; set; }
        public string HelpLink { get; set; }

        public TaskInfo()
        {
            Name = String.Empty;
            TaskType = String.Empty;
            // Not null, so System's fields can be read without a check.
            System = new SystemInfo();
            AssemblyName = String.Empty;
            TypeName = String.Empty;
            Interfaces = new List<string>();
        }

        /// <summary>
        /// Leaves HelpLink null. The next constructor also sets it.
        /// </summary>
        public TaskInfo(string name, string taskType, SystemInfo system, string assemblyName, string typeName, List<String> interfaces)
        {
            Name = name;
            TaskType = taskType;
            System = system;
            AssemblyName = assemblyName;
            TypeName = typeName;
            Interfaces = interfaces;
        }

        public TaskInfo(string name, string taskType, SystemInfo system, string assemblyName, string typeName, List<String> interfaces, string helpLink)
        {
            Name = name;
            TaskType = taskType;
            System = system;
            AssemblyName = assemblyName;
            TypeName = typeName;
            Interfaces = interfaces;
            HelpLink = helpLink;
        }
    }
}
