using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Objects;
using System.Xml.Serialization;
using System.IO;
using Quaberia.Filesystem.Objects;

namespace Quaberia.Tasks.Objects
{
    [Serializable()]
    public class AutoMapperConfig : ICloneable
    {
        public const string ConnectXml = "Quaberia XML";

        /// <summary>
        /// The TaskID of the AutoMapper configuration
        /// </summary>
        public string TaskId { get; set; }

	    /// <summary>
	    /// The input format of the AutoMapper configuration
	    /// </summary>
	    public string InputFormat { get; set; }

	    /// <summary>
	    /// The type of the input format of the AutoMapper configuration
	    /// </summary>
	    public string InputType { get; set; }

	    /// <summary>
	    /// The output format of the AutoMapper configuration
	    /// </summary>
	    public string OutputFormat { get; set; }

	    /// <summary>
	    /// The type of the output format of the AutoMapper configuration
	    /// </summary>
	    public string OutputType { get; set; }

	    /// <summary>
	    /// The intermediate connect type that will be used to store data between
        /// the input and output mappings
	    /// </summary>
	    public string IntermediateConnectType { get; set; }

	    /// <summary>
	    /// Controls whether the user can change the input type or format
	    /// </summary>
	    public bool InputEditingEnabled { get; set; }

		/// <summary>
		/// Controls whether the user can change the output type or format
		/// </summary>
		public bool OutputEditingEnabled { get; set; }

		/// <summary>
		/// The name of the file that this object represents
		/// </summary>
		[XmlIgnore]
	    public string XsltName => $"From {InputFormat} {InputType} To {OutputFormat} {OutputType}.xslt";

		/// <summary>
		/// The directory that contains the Xslts that define this AutoMapper configuration
		/// </summary>
		[XmlIgnore]
	    public string AutoMapperDirectory 
        {
            // Reading this property creates the directory if it is absent, so XsltPath and
            // XsltsExist also touch the disk. With an empty TaskId the path is the root
            // AutoMapperDirectory itself.
            get
            {
                var path = Path.Combine(RunTime.AutoMapperDirectory, TaskId);

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

		/// <summary>
		/// The path to the Xslts that define this AutoMapper configuration
		/// </summary>
		[XmlIgnore]
	    public string XsltPath => Path.Combine(AutoMapperDirectory, XsltName);		

		/// <summary>
		/// The Connect parameters that this AutoMapper configuration will need to give its Xslts
		/// </summary>
		public List<VariableWithDescription> Parameters { get; set; }


        /// <summary>
        /// Returns a new, unconfigured AutoMapper object
        /// </summary>
        public AutoMapperConfig() : this(string.Empty) { }

        /// <summary>
        /// Returns a new, unconfigured AutoMapper object for the specified task
        /// </summary>
        /// <param name="taskId">The Id of the task the AutoMapper configuration will be created/run for</param>
        public AutoMapperConfig(string taskId)
        {
            TaskId = taskId;
            InputFormat = string.Empty;
            InputType = string.Empty;
            OutputFormat = string.Empty;
            OutputType = string.Empty;
            IntermediateConnectType = string.Empty;
            Parameters = new List<VariableWithDescription>();
            InputEditingEnabled = true;
            OutputEditingEnabled = true;
        }

		public bool IsConfigured()
		{
			// All four format and type strings are required. IntermediateConnectType is not
			// checked.
			return (!(string.IsNullOrEmpty(InputFormat)))
				&& (!(string.IsNullOrEmpty(InputType)))
				&& (!(string.IsNullOrEmpty(OutputFormat)))
				&& (!(string.IsNullOrEmpty(OutputType)));
		}

		public bool XsltsExist()
		{
			// An unconfigured mapping returns false without building a path, so no directory gets
			// created for it.
			if (IsConfigured())
            {
                var xPath = XsltPath;
                return (xPath == string.Empty || File.Exists(xPath));
			}
			return false;
		}

		/// <summary>
		/// Performs a deep clone of the object
		/// </summary>
		public object Clone()
        {
            // Strings are immutable, so copying them is enough. Each parameter is rebuilt as a new
            // VariableWithDescription, so the clone's list is independent of this one.
            AutoMapperConfig clone = new AutoMapperConfig(TaskId);
            clone.InputFormat = InputFormat;
            clone.InputType = InputType;
            clone.OutputFormat = OutputFormat;
            clone.OutputType = OutputType;
            clone.IntermediateConnectType = IntermediateConnectType;
            clone.InputEditingEnabled = this.InputEditingEnabled;
            clone.OutputEditingEnabled = this.OutputEditingEnabled;
            clone.Parameters = new List<VariableWithDescription>(this.Parameters.Count);
            foreach (var variable in this.Parameters)
            {
                clone.Parameters.Add(new VariableWithDescription(variable.Key, variable.Value, variable.Encrypt, variable.Description));
            }
            return clone;
        }


        /// <summary>
        /// Only the four format and type fields and the parameters are compared. TaskId,
        /// IntermediateConnectType and the editing flags are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            AutoMapperConfig a = (AutoMapperConfig)obj;

            if (InputFormat == a.InputFormat && InputType == a.InputType && OutputFormat == a.OutputFormat && OutputType == a.OutputType)
            {
                VariableComparer varComparer = new VariableComparer();
                // Checking containment in both directions makes the order irrelevant. It also
                // ignores repeats, so [a, a, b] equals [a, b].
                foreach (var variable in a.Parameters)
                {
                    if (!Parameters.Contains(variable, varComparer))
                        return false;
                }
                foreach (var variable in Parameters)
                {
                    if (!a.Parameters.Contains(variable, varComparer))
                        return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Uses the same four fields that Equals compares first. Every unconfigured mapping
            // yields "" and so shares one hash.
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            if (IsConfigured())
            {
                return $"{InputFormat} {InputType} -> {OutputFormat} {OutputType}";
            }
            else
            {
                return "";
            }
        }
    }

    class VariableComparer : IEqualityComparer<Variable>
    {
        /// <summary>
        /// Key and encrypt flag must match. Values match only when both are null, or both are
        /// non-null and Equals each other. Description is not compared.
        /// </summary>
        public bool Equals(Variable v1, Variable v2)
        {
            if (v1.Value != null && v2.Value != null)
            {
                return v1.Key == v2.Key && v1.Encrypt == v2.Encrypt && v1.Value.Equals(v2.Value);
            }
            else if (v1.Value == null && v2.Value == null)
            {
                return v1.Key == v2.Key && v1.Encrypt == v2.Encrypt;
            }

            else return false;
        }

        public int GetHashCode(Variable v1)
        {
            return v1.Key == null ? 0 : v1.Key.GetHashCode();
        }
    }
}
