using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.Helpers
{
    #region ManagedSettingsHelper Class

    /// <summary>Helper class for managed settings. </summary>
    internal static class ManagedSettingsHelper
    {
        #region Methods

        /// <summary>
        /// Gets the settings from a task that can be managed by the WorkflowTask via tuple of Key and Description.
        /// Key = property name (parent.child for expandable properties), Description = display name.
        /// </summary>
        /// <param name="task">The task to get settings from.</param>
        /// <returns>List of tuples containing the key <see cref="string"/>and description <see cref="string"/>.</returns>
        internal static List<(string, string)> GetSettingsFromTask(Quaberia.Core.Task task)
        {
            List<(string, string)> settings = new List<(string, string)>();

            // Only displayable properties of QuaberiaObject type, basic or nullable basic type, or
            // with an expandable converter are offered, sorted by display order.
            PropertyInfo[] properties = task.GetType().GetProperties()
                .Where(p => p.ShouldDisplayProperty() &&
                    (p.PropertyType == typeof(QuaberiaObject) ||
                    p.PropertyType.IsBasicType() ||
                    p.PropertyType.IsNullableBasicType() || p.HasExpandableObjectConverter())).OrderBy(p => p.DisplayOrder()).ToArray();

            foreach(PropertyInfo prop in properties)
            {
                if (prop.HasExpandableObjectConverter())
                {
                    // Only one level is flattened: a child property that is itself expandable but
                    // not basic is not listed.
                    PropertyInfo[] expandableProps = prop.PropertyType.GetProperties()
                        .Where(p => p.ShouldDisplayProperty() &&
                            (p.PropertyType.IsBasicType() || p.PropertyType.IsNullableBasicType() ||
                            p.PropertyType == typeof(QuaberiaObject))).OrderBy(p => p.DisplayOrder()).ToArray();

                    string parentDisplayName = prop.GetDisplayName();

                    foreach (PropertyInfo subProp in expandableProps)
                    {
                        // Example: parent Source shown as "Source" with child Path gives key
                        // "Source.Path" and description "Source -> Path".
                        settings.Add(new ValueTuple<string, string>($"{prop.Name}.{subProp.Name}", $"{parentDisplayName} -> {subProp.GetDisplayName()}"));

                    }
                }
                else
                {
                    settings.Add(new ValueTuple<string, string>(prop.Name, prop.GetDisplayName()));
                }
            }

            return settings;
        }

        /// <summary>Gets the display name for a <see cref="ManagedSetting"/> item, used for display purposes in the WorkflowTask. </summary>
        /// <returns>
        /// Returns the value of property Name for a task setting or the identifier for a workflow variable. If the setting or variable
        /// cannot be found, return null.
        /// </returns>
        internal static string GetDisplayName(ManagedSettingTypeEnum type, string identifier, List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables)
        {
            // A task setting identifier holds a task id and a property name; a dotted name means
            // parent.child, as built by GetSettingsFromTask.
            if (type == ManagedSettingTypeEnum.TaskSetting)
            {
                (string taskId, string propertyName) = ManagedSetting.ParseIdentifierForTaskSetting(identifier);
                // With no child task list, task stays null and the lookups below return null, so
                // the method returns null.
                Quaberia.Core.Task task = childTasks?.GetTaskById(taskId);

                if (propertyName.Contains("."))
                {
                    (PropertyInfo parentProp, PropertyInfo childProp) = GetParentAndChildProperties(task, propertyName);
                    if (parentProp != null && childProp != null)
                        return $"{task.Name} -> {parentProp.GetDisplayName()} -> {childProp.GetDisplayName()}";
                }
                else
                {
                    PropertyInfo prop = GetProperty(task, propertyName);
                    if (prop != null)
                        return $"{task.Name} -> {prop.GetDisplayName()}";
                }
            }
            else if (type == ManagedSettingTypeEnum.WorklowVariable)
            {
                // A workflow variable is shown by its own key, and only when a variable with that
                // key exists.
                if (workflowVariables != null && workflowVariables.Any(v => v.Key == identifier))
                {
                    return identifier;
                }
            }
            return null;
        }

        /// <summary>Gets the type of a <see cref="ManagedSetting"/> item, used for binding a control in the WorkflowTask.</summary>
        /// <returns>Returns a type. Default returned is null.</returns>
        internal static Type GetType(ManagedSetting setting, List<Quaberia.Core.Task> childTasks)
        {
            if (setting.Type == ManagedSettingTypeEnum.TaskSetting)
            {
                (string taskId, string propertyName) = ManagedSetting.ParseIdentifierForTaskSetting(setting.Identifier);
                Quaberia.Core.Task task = childTasks?.GetTaskById(taskId);

                if (propertyName.Contains("."))
                {
                    (_, PropertyInfo childProp) = GetParentAndChildProperties(task, propertyName);
                    if (childProp != null)
                        return childProp.PropertyType;
                }
                else
                {
                    PropertyInfo prop = GetProperty(task, propertyName);
                    if (prop != null)
                        return prop.PropertyType;
                }
            }
            else if (setting.Type == ManagedSettingTypeEnum.WorklowVariable)
            {
                // A workflow variable is always typed as QuaberiaObject, whether or not the
                // variable exists.
                return typeof(QuaberiaObject);
            }
            return null;
        }

        /// <summary>Gets the value of a <see cref="ManagedSetting"/> item. </summary>
        /// <returns>Returns value associated with the instance of <see cref="ManagedSetting"/> type. Default returned is null.</returns>
        internal static QuaberiaObject GetValue(ManagedSetting setting, List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables)
        {
            return GetValue(setting.Type, setting.Identifier, childTasks, workflowVariables);
        }

        /// <summary>Gets the value of a <see cref="ManagedSetting"/> item. </summary>
        /// <returns>Returns value associated with the instance of <see cref="ManagedSetting"/> type. Default returned is null.</returns>
        internal static QuaberiaObject GetValue(ManagedSettingTypeEnum type, string identifier, List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables)
        {
            object value = null;

            if (type == ManagedSettingTypeEnum.TaskSetting)
            {
                (string taskId, string propertyName) = ManagedSetting.ParseIdentifierForTaskSetting(identifier);
                Quaberia.Core.Task task = childTasks?.GetTaskById(taskId);

                if (propertyName.Contains("."))
                {
                    (PropertyInfo parentProp, PropertyInfo childProp) = GetParentAndChildProperties(task, propertyName);
                    if (parentProp != null && childProp != null)
                    {
                        object parentObj = parentProp.GetValue(task);
                        value = childProp.GetValue(parentObj);
                    }
                }
                else
                {
                    PropertyInfo prop = GetProperty(task, propertyName);
                    if (prop != null)
                        value = prop.GetValue(task);
                }
            }
            else if (type == ManagedSettingTypeEnum.WorklowVariable)
            {
                Variable variable = workflowVariables?.FirstOrDefault(v => v.Key == identifier);
                if (variable != null)
                    value = variable.Value;
            }

            // Values of other types are wrapped via ToString: an int 5 becomes "5", a bool true
            // becomes "True". A null value stays null.
            if (value != null)
            {
                if (value is QuaberiaObject quaberiaObject)
                    return quaberiaObject;
                else
                    return new QuaberiaObject(value.ToString());
            }
            else
            {
                return null;
            }
        }

        /// <summary>Sets the value of a <see cref="ManagedSetting"/> item. </summary>
        /// <returns>No return value.</returns>
        internal static void SetValue(ManagedSetting setting, List<Quaberia.Core.Task> childTasks, List<Variable> workflowVariables, QuaberiaObject value)
        {
            if (setting.Type == ManagedSettingTypeEnum.TaskSetting)
            {
                object parentObj = null;
                PropertyInfo childProp = null;

                (string taskId, string propertyName) = ManagedSetting.ParseIdentifierForTaskSetting(setting.Identifier);
                Quaberia.Core.Task task = childTasks?.GetTaskById(taskId);

                // For a dotted name the value is set on the parent object read from the task, not
                // on the task itself.
                if (propertyName.Contains("."))
                {
                    (PropertyInfo parentProp, PropertyInfo mgdChildProp) = GetParentAndChildProperties(task, propertyName);
                    if (parentProp != null && mgdChildProp != null)
                    {
                        parentObj = parentProp.GetValue(task);
                        childProp = mgdChildProp;
                    }
                }
                else
                {
                    parentObj = task;
                    childProp = GetProperty(task, propertyName);
                }

                if (childProp == null)
                    return;

                // QuaberiaObject properties take the value as is; all others get its string form
                // converted to the property type.
                if (childProp.PropertyType == typeof(QuaberiaObject))
                {
                    childProp.SetValue(parentObj, value);
                }
                else
                {
                    string stringVal = ((string)value);

                    bool isNullable = false;
                    Type convertType = childProp.PropertyType;

                    // Nullable<T> is unwrapped because Convert.ChangeType cannot target
                    // Nullable<T> directly.
                    if (convertType.IsGenericType && convertType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        isNullable = true;
                        convertType = convertType.GetGenericArguments()[0];
                    }

                    // Null or empty text clears a nullable property; for a non-nullable value type
                    // it goes to Convert.ChangeType, which fails on it.
                    if (isNullable && string.IsNullOrEmpty(stringVal))
                    {
                        childProp.SetValue(parentObj, null);
                    }
                    else
                    {
                        // Convert.ChangeType parses with the current culture, so "1.5" becomes a
                        // double 1.5 only where the decimal separator is a period.
                        childProp.SetValue(parentObj, Convert.ChangeType(stringVal, convertType));
                    }
                }
            }
            else if (setting.Type == ManagedSettingTypeEnum.WorklowVariable)
            {
                Variable variable = workflowVariables?.FirstOrDefault(v => v.Key == setting.Identifier);

                // An unknown variable key is ignored without error.
                if (variable != null)
                    variable.Value = value;
            }
        }

        /// <summary> Gets the object's property by name.</summary>
        /// <returns>The property, or null if it cannot be found.</returns>
        private static PropertyInfo GetProperty(object obj, string propertyName)
        {
            // The name match is exact and case-sensitive.
            if (obj != null)
                return obj.GetType().GetProperties().FirstOrDefault(p => p.Name == propertyName);

            return null;
        }

        /// <summary> Gets the object's <see cref="ExpandableObjectConverter"/> property object and child property by name.</summary>
        /// <returns>The parent and child properties, or nulls if they cannot be found.</returns>
        private static (PropertyInfo, PropertyInfo) GetParentAndChildProperties(object obj, string propertyName)
        {
            if (obj != null && propertyName.Contains("."))
            {
                // Only the first two segments are used: "A.B.C" resolves to parent A and child B.
                string[] parts = propertyName.Split('.');

                PropertyInfo parentProp = obj.GetType().GetProperties().FirstOrDefault(p => p.Name == parts[0]);

                if (parentProp != null)
                {
                    PropertyInfo childProp = parentProp.PropertyType.GetProperties().FirstOrDefault(p => p.Name == parts[1]);

                    // The parent is returned even when the child is not found, so callers check
                    // both.
                    return (parentProp, childProp);
                }
            }
            return (null, null);
        }

        #endregion Methods
    }

    #endregion ManagedSettingsHelper Class
}
