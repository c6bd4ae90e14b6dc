using System;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Filesystem.Objects;

namespace Quaberia.Tasks.Objects
{
    [Serializable]
    public class ManagedSetting
    {
        [XmlAttribute]
        public ManagedSettingTypeEnum Type { get; set; }

        [XmlAttribute]
        public string Identifier { get; set; }

        [XmlIgnore]
        public string DisplayName { get; set; }

        /// <summary>
        /// Example: taskId "t1" and propertyName "Path" give "t1.Path". The pair round-trips
        /// through ParseIdentifierForTaskSetting only when taskId contains no dot, because parsing
        /// splits at the first dot.
        /// </summary>
        internal static string BuildIdentifierForTaskSetting(string taskId, string propertyName)
        {
            return string.Concat(taskId, ".", propertyName);
        }


        /// <summary>
        /// Splits up an identifier for a task setting into its constituent
        /// parts of task ID and property name.
        /// </summary>
        /// <param name="identifier">The identifier to split</param>
        /// <returns>
        /// A tuple containing the task ID and property name, in that order
        /// </returns>
        /// <exception cref="Exception">
        /// If the identifier is not a valid task setting identifier
        /// </exception>
        internal static (string taskId, string propertyName) ParseIdentifierForTaskSetting(string identifier)
        {
            // A null identifier, or one without a dot, falls through to the exception.
            if ((identifier != null) && (identifier.Contains(".")))
            {
                string[] idParts = identifier.Split('.');
                if (idParts.Length > 1)
                {
                    // Everything after the first dot is rejoined, so "t1.Options.Path" gives
                    // ("t1", "Options.Path"). A leading dot gives an empty task ID.
                    return (idParts[0], string.Join(".", idParts.Skip(1)));
                }
            }

            throw new Exception("'" + identifier + "' is not a valid task setting identifier");
        }

        /// <summary>
        /// Only Type and Identifier count; DisplayName is ignored, and it is not serialised either.
        /// </summary>
        public override bool Equals(Object obj)
        {
            ManagedSetting otherSetting = obj as ManagedSetting;

            return ((otherSetting != null)
                && (otherSetting.Type == this.Type)
                && (otherSetting.Identifier == this.Identifier));
        }

        public override int GetHashCode()
        {
            System.Nullable<int> thisTypeHashCode = Type.GetHashCode();
            System.Nullable<int> thisIdentifierHashCode = Identifier?.GetHashCode() ?? null;
            // Every setting with a null Identifier hashes to 0, whatever its Type. Otherwise the
            // type and identifier hashes are added.
            if (thisIdentifierHashCode == null)
            {
                return 0;
            }
            else
            {
                return (thisTypeHashCode ?? 0) + (thisIdentifierHashCode ?? 0);
            }
        }
    }
}
