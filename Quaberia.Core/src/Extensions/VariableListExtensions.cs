using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;

namespace Quaberia.Core.Extensions
{
    /// <summary>
    ///     Variable extension helper
    /// </summary>
    public static class VariableListExtensions
    {
        /// <summary>
        ///     Checks if the key already exists in the list
        /// </summary>
        /// <param name="list">The list</param>
        /// <param name="key">The key existence of which to check within the list</param>
        /// <returns>True if the list contains the key</returns>
        public static bool ContainsKey(this List<Variable> list, string key)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Case-sensitive ordinal match. A variable with a null Key throws here.
                if (list[i].Key.Equals(key))
                { return true; }
            }
            return false;
        }

        /// <summary>
        ///     Searches the list of variables for the given key
        /// </summary>
        /// <param name="variables">The list of variables</param>
        /// <param name="key">The key to find</param>
        /// <returns>A string value of the variable if the key exists</returns>
        public static string Search(this List<Variable> variables, string key)
        {
            // A missing key gives an empty string. A found key with a non-string Value fails the
            // cast, and a null Value gives null.
            string value = string.Empty;
            foreach (Variable variable in variables)
            {
                if (variable.Key == key)
                {
                    value = (string)variable.Value;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        ///     Searches the list of variables for the given key and performs an int cast
        /// </summary>
        /// <param name="variables">The list of variables</param>
        /// <param name="key">The key to find</param>
        /// <returns>An int value of the variable if the key exists and could be cast to int</returns>
        public static int SearchInt(this List<Variable> variables, string key)
        {
            int value;
            // A failed parse or missing key yields 0, so 0 cannot be told apart from absence.
            Int32.TryParse(variables.Search(key), out value);
            return value;
        }

        /// <summary>
        ///     Searches the list of variables for the given key and performs a bool cast
        /// </summary>
        /// <param name="variables">The list of variables</param>
        /// <param name="key">The key to find</param>
        /// <returns>A bool value of the variable if the key exists and could be cast to bool</returns>
        public static bool SearchBool(this List<Variable> variables, string key)
        {
            bool value;
            // Only "true" or "false" in any case parses. Anything else, or a missing key, gives
            // false.
            Boolean.TryParse(variables.Search(key), out value);
            return value;
        }

        /// <summary>
        ///     Adds or updates a variable on the list of variables
        /// </summary>
        /// <param name="variables">The list of variables</param>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <param name="encryptData">Indicates whether the new variable should be encrypted</param>
        public static void Upsert(this List<Variable> variables, string key, string value, bool encryptData = false)
        {
            variables.Upsert(key, new QuaberiaObject(QuaberiaObjectType.StaticValue, value), encryptData);
        }

        /// <summary>
        ///     Adds or updates a variable on the list of variables
        /// </summary>
        /// <param name="variables">The list of variables</param>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <param name="encryptData">Indicates whether the new variable should be encrypted</param>
        public static void Upsert(this List<Variable> variables, string key, QuaberiaObject value, bool encryptData = false)
        {
            bool newVariable = false;
            // The value is cloned so later changes to the caller's object do not alter the stored
            // variable.
            QuaberiaObject newValue = value.Clone<QuaberiaObject>();
            // Razor and variable-reference values are converted to their current string form, so
            // the stored value no longer changes when its source changes.
            if(newValue.UseRazorEngine || newValue.Type == QuaberiaObjectType.VariableValue)
            {
                newValue = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)newValue);
            }
            
            foreach (Variable variable in variables)
            {
                if (variable.Key == key)
                {
                    // Only the first variable with the key is updated. The encryption flag is
                    // replaced even on an update.
                    variable.Value = newValue;
                    variable.Encrypt = encryptData;
                    newVariable = true;
                    break;
                }
            }
            if (newVariable == false)
            {
                variables.Add(new Variable(key, newValue, encryptData));
            }
        }

        /// <summary>
        /// Resets the stack overflow counter for Variables in a List collection
        /// </summary>
        /// <param name="variables">A collection of variables</param>
        public static void ResetStackOverflowCounter(this List<Variable> variables)
        {
            if(variables != null && variables.Count > 0)
            {
                foreach(Variable variable in variables)
                {
                    if (variable.Value != null)
                    {
                        // Only the counters of top-level values are reset.
                        variable.Value.StackOverflowCounter = 0;
                    }
                }
            }
        }
    }
}
