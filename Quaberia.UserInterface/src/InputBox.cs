/*
 * Asks the user for a value while a workflow runs, checks it against optional conditions, and can
 * store it in a workflow variable. RunInternal finds the designer form to own the dialogs and then
 * loops. In each pass PromptUserForInput shows the dialog for InputType, IsValidInput checks the
 * answer, and a Retry/Cancel box decides whether to ask again. IsValidInput uses
 * FilePatternToRegex for file patterns and ParseRangeCondition for numeric and date ranges. A
 * range that cannot be parsed only logs a warning, and the value is then accepted. Outside UI mode
 * the task fails without prompting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.UI;

namespace Quaberia.UserInterface
{
    [Serializable]
    [System("Other", "User Interface")]
    [Task("Input Box", "Workflow")]
    [HelpLink("330-input-box")]
    public class InputBox : Task
    {
        #region Properties
        /// <summary>
        /// The type of input expected from the user
        /// </summary>
        [Category("Settings"), DisplayName("Input Type"), Description("The type of input allowed to be entered by the user.")]
        public InputTaskType InputType { get; set; }

        /// <summary>
        /// Conditions that should be met, depending on the input type
        /// if numeric, a range eg 0 - 10
        /// if text, a regex eg ^[a-zA-Z0-9_\.-]+$
        /// if folder or file, a file pattern eg *.csv
        /// </summary>
        [Category("Settings"), DisplayName("Input Conditions"), Description("Specify any conditions that the input must meet. Please refer to our help site for more details. (optional)")]
        public QuaberiaObject InputConditions { get; set; }

        /// <summary>
        /// Window title to display on Windows Form
        /// </summary>
        [Category("Settings"), DisplayName("Window Title"), Description("The title to display on the input box that is prompted to the user. (optional)")]
        public QuaberiaObject WindowTitle { get; set; }

        /// <summary>
        /// Name of the result variable to set, if required
        /// </summary>
        [Category("Settings"), DisplayName("Variable"), Description("The name of the workflow variable you would like to set with the value entered in the input box. (optional)")]
        public QuaberiaObject Variable { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// The defaults make the task open the object editor with no title or variable, and with
        /// empty conditions, so IsValidInput accepts any answer.
        /// </summary>
        public InputBox() : base()
        {
            Name = "Input Box";
            WindowTitle = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Variable = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            InputType = InputTaskType.QuaberiaObject;
            InputConditions = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion
        #region Methods
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // The preceding task's output replaces this empty object when there is one, so the
            // task passes its input through unless a variable is set.
            QuaberiaObject result = new QuaberiaObject();

            string windowTitle = (string)this.WindowTitle;
            string variable = (string)this.Variable;
            string inputConditions = (string)InputConditions;

            if (input != null)
            {
                result = input;
            }

            // Scheduled runs cannot show dialogs, so the task fails here and returns the
            // pass-through result without prompting.
            if (!RunTime.UIMode)
            {
                log.Error("The Input Box task can only be used when Quaberia is running in UI mode. It is not supported when running on a schedule.");
                this.LastResult = ResultCode.Fail;
            }
            else
            {
                // This stays null when no designer form is open, and the dialogs are then shown
                // without an owner. If several forms match, the last one found is used.
                Form designer = null;

                // Find the open designer form
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.GetType().FullName == "Quaberia.UI.Designer")
                    {
                        designer = frm;
                    }
                }

                try
                {
                    // The answer is kept between passes so that a rejected value seeds the next
                    // prompt as its starting folder, path or object.
                    object enteredValue = null;
                    bool valid;

                    do
                    {
                        enteredValue = PromptUserForInput(this.InputType, windowTitle, inputConditions, enteredValue, designer);

                        if (enteredValue != null)
                        {
                            // InCount counts every answer given, including rejected ones, while
                            // ErrorCount below counts only the rejections.
                            InCount++;

                            valid = IsValidInput(enteredValue, InputType, inputConditions);

                            if (!valid)
                            {
                                // This only labels the error message. Numeric and date types say
                                // "range", and every other type says "regex", including File and
                                // Folder, which are checked with a file pattern.
                                string conditionType = InputType == InputTaskType.Integer || InputType == InputTaskType.FloatingPoint || InputType == InputTaskType.Double || InputType == InputTaskType.DateTime ? "range" : "regex";
                                string message = string.Format("The input '{0}' is not valid according to the {1} specified in the Input Conditions setting: {2}", enteredValue, conditionType, inputConditions);

                                log.Error(message);

                                ErrorCount++;

                                // Retry leaves valid false, so the loop prompts again with the
                                // rejected value. Cancel clears the answer, so the task ends as
                                // Cancelled.
                                if (System.Windows.Forms.MessageBox.Show(designer, message, Name, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                {
                                    // User has clicked cancel
                                    enteredValue = null;
                                    valid = true; // forces the loop to exit
                                }
                            }
                        }
                        else
                        {
                            // The user cancelled the input box
                            valid = true; // forces the loop to exit
                        }
                    } while (!valid);

                    // The outcome is Success whenever an answer was accepted, and Cancelled when
                    // the user closed the prompt or gave up after a rejection.
                    this.LastResult = enteredValue != null ? ResultCode.Success : ResultCode.Cancelled;

                    if (enteredValue != null)
                    {
                        log.Info($"The input '{enteredValue}' was accepted.");

                        // If a variable has been specified, upsert the value
                        if (!string.IsNullOrEmpty(variable))
                        {
                            // The entered value might be an instance of QuaberiaObject (only for the QuaberiaObject input type), so check that
                            if (enteredValue is QuaberiaObject)
                            {
                                // The entered value is a QuaberiaObject instance, so use it
                                result = (QuaberiaObject)enteredValue;
                            }
                            else
                            {
                                // The entered value is not a QuaberiaObject instance, so we need to create a new one
                                result.Type = QuaberiaObjectType.StaticValue;
                                // The answer is written into result, which is the preceding task's
                                // output if one was supplied and otherwise the new empty object.
                                // The accepted value reaches the task output only on this path,
                                // when Variable is set.
                                result.Value = enteredValue;
                            }

                            // OutCount below counts only answers stored in a variable, not every
                            // accepted answer.
                            Parent.Variables.Upsert(variable, result, false);

                            this.LastResult = ResultCode.Success;

                            OutCount++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the dialogs or from validation end the task as Fail.
                    // Examples are an invalid regex in Input Conditions or a value that cannot be
                    // converted.
                    log.Error(ex);

                    this.LastResult = ResultCode.Fail;
                }
            }

            progress.Complete();
            return result;
        }

        /// <summary>
        /// Returns the user's answer, or null when a dialog is cancelled. RunInternal treats null
        /// as the signal to stop asking.
        /// </summary>
        private object PromptUserForInput(InputTaskType type, string windowTitle, string conditions, object previousInput, Form designer)
        {
            object enteredValue = null;

            switch (type)
            {
                case InputTaskType.File:
                    using (var dialog = new OpenFileDialog())
                    {
                        // A previous answer that is a string is used as the starting location,
                        // otherwise the workflow's working directory.
                        dialog.InitialDirectory = (previousInput != null && previousInput is string) ? (string)previousInput : this.Parent.WorkingDirectory;
                        dialog.Title = string.IsNullOrEmpty(windowTitle) ? "Select a File" : windowTitle;
                        // Only the extension of the condition becomes a dialog filter. For
                        // example, "*.csv" gives ".csv files (*.csv)|*.csv", and a condition with
                        // no extension leaves the dialog unfiltered.
                        string extension = Path.GetExtension(conditions);
                        if (!string.IsNullOrEmpty(extension))
                        {
                            dialog.Filter = $"{extension} files (*{extension})|*{extension}";
                        }

                        if (dialog.ShowDialog(designer) == DialogResult.OK)
                        {
                            enteredValue = dialog.FileName;
                        }
                    }
                    break;
                case InputTaskType.Folder:
                    using (var dialog = new FolderBrowserDialog())
                    {
                        // As with files, a previous string answer reopens the browser at that
                        // path.
                        dialog.SelectedPath = (previousInput != null && previousInput is string) ? (string)previousInput : this.Parent.WorkingDirectory;
                        dialog.Description = string.IsNullOrEmpty(windowTitle) ? "Select a folder" : windowTitle;

                        if (dialog.ShowDialog(designer) == DialogResult.OK)
                        {
                            enteredValue = dialog.SelectedPath;
                        }
                    }
                    break;
                case InputTaskType.QuaberiaObject:
                    // A previous answer that is not a QuaberiaObject is ignored and the editor
                    // starts empty.
                    var quaberiaObject = previousInput == null || !(previousInput is QuaberiaObject) ? new QuaberiaObject() : (previousInput as QuaberiaObject);
                    using (var form = new QuaberiaObjectForm<TextEditor>(quaberiaObject))
                    {
                        if (!string.IsNullOrEmpty(windowTitle))
                        {
                            form.Text = windowTitle;
                        }

                        if (form.ShowDialog(designer) == DialogResult.OK)
                        {
                            enteredValue = form.QuaberiaObject;
                        }
                    }
                    break;
                default:
                    using(var form = new PrimitiveObjectForm())
                    {
                        if (!string.IsNullOrEmpty(windowTitle))
                        {
                            form.Text = windowTitle;
                        }
                        // An enum cast maps by underlying number, so the position of each member
                        // in InputTaskType decides which primitive type the form asks for.
                        form.InputType = (PrimitveObjectType)type;
                        // An OK click is taken as an answer only when the form also reports
                        // Success. Otherwise the result is treated like a cancel.
                        if (form.ShowDialog(designer) == DialogResult.OK && form.Success)
                        {
                            enteredValue = form.Value;
                        }
                    }
                    break;
            }

            return enteredValue;
        }

        /// <summary>
        /// Returns true when no conditions are set, or when the condition cannot be parsed as a
        /// range. Otherwise it applies the check that belongs to the type.
        /// </summary>
        private bool IsValidInput(object input, InputTaskType type, string conditions)
        {
            bool valid = true;
            if (!string.IsNullOrEmpty(conditions))
            {
                switch (type)
                {
                    case InputTaskType.Character:
                    case InputTaskType.String:
                        // The regex is not anchored automatically, so a pattern without ^ and $
                        // passes if it matches any part of the text.
                        valid = Regex.IsMatch(input.ToString(), conditions);
                        break;
                    case InputTaskType.QuaberiaObject:
                        // The object is converted to its string form before the regex is applied.
                        valid = Regex.IsMatch((string)(QuaberiaObject)input, conditions);
                        break;
                    case InputTaskType.File:
                    case InputTaskType.Folder:
                        // The file pattern is matched against the full path returned by the
                        // dialog; for a file, a pattern with no folder part is matched against the
                        // file name only, so "data*.csv" matches "data1.csv" in any folder.
                        string target = input.ToString();
                        if (type == InputTaskType.File && conditions.IndexOfAny(new[] { '\\', '/' }) < 0)
                        {
                            target = Path.GetFileName(target);
                        }
                        // Regex matching here is case-sensitive, so a "*.csv" pattern rejects
                        // "DATA.CSV".
                        valid = Regex.IsMatch(target, FilePatternToRegex(conditions));
                        break;
                    case InputTaskType.Integer:
                    case InputTaskType.Double:
                    case InputTaskType.FloatingPoint:
                        // Range eg 0 - 10
                        var doubleValueRange = this.ParseRangeCondition<double>(conditions, double.TryParse, (a, b) => a > b);
                        // An unparseable range has already been logged as a warning, and valid
                        // stays true, so the value is accepted.
                        if (doubleValueRange == null)
                        {
                            break;
                        }
                        // Both ends are inclusive. With "0 - 10", the value 10 passes and 10.5
                        // fails.
                        valid = (Convert.ToDouble(input) >= doubleValueRange.Value.Item1) && (Convert.ToDouble(input) <= doubleValueRange.Value.Item2);

                        break;
                    case InputTaskType.DateTime:
                        // Range eg 01/01/2023 - 31/01/2023
                        var dateValueRange = this.ParseRangeCondition<DateTime>(conditions, DateTime.TryParse, (a, b) => a > b);
                        if (dateValueRange != null)
                        {
                            // The answer is cast straight to DateTime, so a primitive form that
                            // returns another type throws here and the task fails.
                            valid = ((DateTime)input >= dateValueRange.Value.Item1) && ((DateTime)input <= dateValueRange.Value.Item2);
                        }

                        break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Turns a wildcard pattern into an anchored regex. Forward slashes become backslashes
        /// first, then * becomes .* and ? becomes a single character. For example, "data*.csv"
        /// becomes "^data.*\.csv$".
        /// </summary>
        public static string FilePatternToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern.Replace('/', '\\'))
                              .Replace("\\*", ".*")
                              .Replace("\\?", ".") + "$";
        }

        /// <summary>
        /// Matches the signature of double.TryParse and DateTime.TryParse, so either can be passed
        /// to ParseRangeCondition.
        /// </summary>
        private delegate bool TryParseDelegate<T>(string s, out T result);

        /// <summary>
        /// Strips all whitespace, splits on '-', and parses both ends, returning them lowest first.
        /// For example, "10 - 0" gives (0, 10). Any failure logs a warning on the parent's log and
        /// returns null. A negative bound such as "-5 - 5" becomes "-5-5", which splits into three
        /// parts and is rejected.
        /// </summary>
        private (T, T)? ParseRangeCondition<T>(string condition, TryParseDelegate<T> tryParse, Func<T, T, bool> isGreaterThan)
        {
            if (!string.IsNullOrEmpty(condition))
            {
                // Remove all whitespace
                condition = new string(condition.Where(c => !char.IsWhiteSpace(c)).ToArray());

                if (condition.Contains("-"))
                {
                    var rangeText = condition.Split('-');

                    if (rangeText.Length == 2)
                    {
                        if (tryParse(rangeText[0], out T start))
                        {
                            if (tryParse(rangeText[1], out T end))
                            {
                                // Equal ends take the else branch, which gives the same
                                // single-value range either way.
                                if (isGreaterThan(end, start))
                                {
                                    return (start, end);
                                }
                                else
                                {
                                    return (end, start);
                                }
                            }
                            else
                            {
                                // The warning names the InputType property, not the type argument,
                                // because that property is what the user set.
                                Parent.Log.Warning($"The Input Conditions '{condition}' specified not a valid range condition, '{rangeText[1]}' is not a valid {InputType}. The value will be accepted without applying validation.");
                            }
                        }
                        else
                        {
                            Parent.Log.Warning($"The Input Conditions '{condition}' specified not a valid range condition, '{rangeText[0]}' is not a valid {InputType}. The value will be accepted without applying validation.");
                        }
                    }
                    else
                    {
                        Parent.Log.Warning($"The Input Conditions '{condition}' specified not a valid range condition, there is more than one '-' character present. The value will be accepted without applying validation.");
                    }
                }
                else
                {
                    Parent.Log.Warning($"The Input Conditions '{condition}' specified not a valid range condition, there is no '-' character present. The value will be accepted without applying validation.");
                }
            }

            return null;
        }
        #endregion
    }
}
