/*
 * Works out the string a QuaberiaObject stands for at run time. Unless told not to, GetObjectValue
 * clears the stack overflow counters on the object and on the runtime, workflow and context
 * variable sets. For static, file and URI values it loops through EscapeSpecialCharacters,
 * GetCalculatedValue and RequiresRazor until no pass is due, then unescapes and expands
 * environment variables. File and URI results go through CheckFolderStructure, optional file
 * creation and GetContentsValue. Reference types are resolved and evaluated again by recursive
 * calls that leave the counters uncleared.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Quaberia.Common;
using Quaberia.Common.Encryption;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
    /// <summary>
    /// Resolves a QuaberiaObject to its final string. Static, file and URI values are rendered
    /// through Razor until stable, file and URI values are resolved against the working directory,
    /// and variable, previous-value and task-property values are followed recursively.
    /// </summary>
    public static class QuaberiaObjectHelper
    {
        #region Regex's

        /*
         * This regex checks for single @ symbols that do not precede a '(' or '{'
         * This ensures single @ symbols are Razor directives for functions 
         * or Razor statements but are not C# statements
         */
        public static Regex _razorEscapeDesignerRegex = new Regex(@"(@@(?=[^""]*(?:""[^""]*""[^""]*)*$))|(@Context.Object)|(@\(Context.Current\[.*\]\))|(@\(Context.Object\))|(-@(?!\(|{))");
        /// <summary>
        /// Used both to escape and to unescape while a workflow runs. It matches a doubled @
        /// followed by an even number of double quotes up to the end, that is, outside a string
        /// literal. It also matches an odd number of @ signs, optionally with dashes, between word
        /// boundaries and not followed by '(' or '{'.
        /// </summary>
        public static Regex _razorEscapeRunningRegex = new Regex(@"(@@(?=[^""]*(?:""[^""]*""[^""]*)*$)|((\b[-]*@(([-]*@){2})*[-]*\b)(?!\(|{)))");

        #endregion

        #region Internal Helpers

        /// <summary>
        /// Recursive calls from this method pass resetStackOverflowCounter as false, so nested
        /// lookups share one recursion count; allowPathsWithWildcards is passed on to path
        /// validation.
        /// </summary>
        public static string GetObjectValue(this QuaberiaObject quaberiaObject, bool autoCreateFileAndDirectory = true, bool resetStackOverflowCounter = true, bool allowPathsWithWildcards = false)
        {
            string output = String.Empty;

            if (resetStackOverflowCounter)
            {
                // there has been no value changes of any kind
                if (quaberiaObject != null) { quaberiaObject.StackOverflowCounter = 0; }

                // reset active workflows
                if (RunTime.ActiveWorkflow != null)
                {
                    RunTime.ActiveWorkflow.Variables.ResetStackOverflowCounter();
                    RunTime.ActiveWorkflow.ContextVariables.ResetStackOverflowCounter();
                }

                // reset runtime variables
                RunTime.Variables.ResetStackOverflowCounter();
            }

            // check for null object also check that FileValue is empty
            if (quaberiaObject == null || quaberiaObject.Type == QuaberiaObjectType.FileValue && (quaberiaObject.Value == null || string.IsNullOrEmpty(quaberiaObject.Value.ToString())))
            {
                // An empty FileValue returns before any path work, so no folder or file is created
                // for it.
                return string.Empty;
            }
            else if (quaberiaObject.Value == null)  // must be before razor evaluation
            {
                // The Razor loop and GetCalculatedValue call Value.ToString(), hence this
                // assignment; it changes the caller's object, not a clone.
                quaberiaObject.Value = string.Empty;
            }

            // get the active workflow's working directory, if null, use the default data directory
            string workingDirectory = RunTime.DataDirectory;
            if (RunTime.ActiveWorkflow != null) { workingDirectory = RunTime.ActiveWorkflow.WorkingDirectory; }

            // clone the quaberia object and store razor usage
            QuaberiaObject quaberiaObjectClone = quaberiaObject.Clone();
            // The Razor passes below write Value and UseRazorEngine on the clone, not on the
            // caller's object.
            bool useRazor = quaberiaObjectClone.UseRazorEngine;

            // calculate razor expressions
            if (quaberiaObject.Type == QuaberiaObjectType.FileValue || quaberiaObject.Type == QuaberiaObjectType.UriValue || quaberiaObject.Type == QuaberiaObjectType.StaticValue)
            {
                // set value
                string val = quaberiaObjectClone.Value != null ? quaberiaObjectClone.Value.ToString() : string.Empty;

                // continue to parse the razor expression until there is none left to process
                while (useRazor)
                {
                    // Each pass escapes the current text first, using the running regex while a
                    // workflow runs and the designer regex otherwise.
                    quaberiaObjectClone.Value = EscapeSpecialCharacters(val, RunTime.IsRunning);
                    quaberiaObjectClone.UseRazorEngine = true;

                    // Once the clone's counter exceeds Consts.RazorStackOverflowLimit, the loop
                    // throws rather than rendering again.
                    if (quaberiaObjectClone.StackOverflowCounter > Consts.RazorStackOverflowLimit)
                    {
                        throw new StackOverflowException("The Stack Overflow Limit has been exceeded. Ensure that your Razor script does not result in recursion.");
                    }

                    bool escapeRazor = false;
                    output = GetCalculatedValue(quaberiaObjectClone, out escapeRazor);

                    // Prevent infinite loops when nested razor engine
                    if (escapeRazor)
                    {
                        // Text that RazorHelper marks as escaped is taken as final without
                        // ReplaceEscapedSpecialCharacters, though environment variables are still
                        // expanded after the loop.
                        val = output;
                        break;
                    }
                    else
                    {
                        quaberiaObjectClone.Value = output;
                    }

                    // Make sure to set useRazor so we know if the string values still need parsed
                    useRazor = output != val && RequiresRazor(val);

                    val = quaberiaObjectClone.HasValue ? quaberiaObjectClone.Value.ToString() : "";

                    if (!useRazor)
                    {
                        // The @ signs added by EscapeSpecialCharacters are removed only once no
                        // further pass is due.
                        val = ReplaceEscapedSpecialCharacters(val);
                    }
                }
                // %NAME% references become the matching environment variable values, so %TEMP%
                // turns into the temp folder path.
                output = Environment.ExpandEnvironmentVariables(val);
            }

            #region Clean Clone

            quaberiaObjectClone = null;

            #endregion

            // calculate other quaberia object types
            switch (quaberiaObject.Type)
            {
                case QuaberiaObjectType.FileValue:
                case QuaberiaObjectType.UriValue:
                    // FileValue passes isFile as true, so the parent folder is created; for
                    // UriValue the whole path is treated as the folder.
                    output = CheckFolderStructure(output, workingDirectory, autoCreateFileAndDirectory, allowPathsWithWildcards, quaberiaObject.Type == QuaberiaObjectType.FileValue);

                    if (quaberiaObject.Type == QuaberiaObjectType.FileValue && autoCreateFileAndDirectory)
                    {
                        // make sure path is not a folder
                        if (!Directory.Exists(output))
                        {
                            // create the file
                            FileInfo fileInfo = new FileInfo(output);
                            // CreateNew throws for an existing file, so the Exists check comes
                            // first; the new file is empty and is closed at once so it can be read
                            // below.
                            if (!fileInfo.Exists)
                            {
                                FileStream stream = new FileStream(fileInfo.FullName, FileMode.CreateNew);
                                stream.Close();
                            }
                        }
                    }

                    // get contents of file
                    output = GetContentsValue(quaberiaObject, output);
                    break;
                case QuaberiaObjectType.VariableValue:
                    if (RunTime.ActiveWorkflow != null)
                    {
                        // Lookup runs through context variables, then workflow variables, then
                        // runtime variables, and the first key match wins. The object's own entry
                        // is excluded, so a variable cannot resolve straight to itself.
                        var variable = RunTime.ActiveWorkflow.ContextVariables.Find(v => v.Key == quaberiaObject.Value.ToString() && quaberiaObject != v.Value);
                        if (variable == null)
                        {
                            variable = RunTime.ActiveWorkflow.Variables.Find(v => v.Key == quaberiaObject.Value.ToString() && quaberiaObject != v.Value);
                        }
                        if (variable == null)
                        {
                            variable = RunTime.Variables.Find(v => v.Key == quaberiaObject.Value.ToString() && quaberiaObject != v.Value);
                        }
                        if (variable != null)
                        {
                            output = GetObjectValue(variable.Value, autoCreateFileAndDirectory, false, allowPathsWithWildcards);
                        }
                        else
                        {
                            // A name matching no variable is parsed case-insensitively as a
                            // SystemVariableType; Enum.Parse throws ArgumentException if no member
                            // matches.
                            output = SystemVariableHelper.GetSystemVariable((SystemVariableType)Enum.Parse(typeof(SystemVariableType), quaberiaObject.Value.ToString(), true));
                        }
                        // need to recalculate the value
                        bool escapeRazor = false;
                        // The found text is rendered once more with the referring object's
                        // UseRazorEngine; when that is false, GetCalculatedValue returns it
                        // unchanged.
                        output = GetCalculatedValue(new QuaberiaObject() { Value = output, UseRazorEngine = quaberiaObject.UseRazorEngine }, out escapeRazor);
                    }
                    break;
                case QuaberiaObjectType.PreviousValue:
                    if (RunTime.ActiveWorkflow != null && RunTime.ActiveWorkflow.PreviousOutput != null)
                    {
                        output = GetObjectValue(GetInputValue(quaberiaObject), autoCreateFileAndDirectory, false, allowPathsWithWildcards);
                    }
                    break;
                case QuaberiaObjectType.TaskProperty:
                    if (RunTime.ActiveWorkflow != null)
                    {
                        // The property value returned by GetInputValue is evaluated by its own
                        // type through a recursive call.
                        output = GetObjectValue(GetInputValue(quaberiaObject), autoCreateFileAndDirectory, false, allowPathsWithWildcards);
                    }
                    break;
            }

            return output;
        }

        /// <summary>
        /// Replaces a reference with its target: for PreviousValue, a Clone of the workflow's
        /// previous output; for TaskProperty, the pointed-to property value. Other types, or a
        /// missing workflow or previous output, return the input itself.
        /// </summary>
        internal static QuaberiaObject GetInputValue(this QuaberiaObject input)
        {
            QuaberiaObject output = input;

            switch (input.Type)
            {
                case QuaberiaObjectType.PreviousValue:
                    if (RunTime.ActiveWorkflow?.PreviousOutput != null)
                    {
                        output = RunTime.ActiveWorkflow.PreviousOutput.Clone();
                    }
                    break;
                case QuaberiaObjectType.TaskProperty:
                    if (RunTime.ActiveWorkflow != null)
                    {
                        // Value must be a TaskPropertyPointer here, or the cast throws
                        // InvalidCastException.
                        output = ((TaskPropertyPointer)input.Value).GetPropertyValue(RunTime.ActiveWorkflow);
                    }
                    break;
            }

            return output;
        }

        public static bool GetUseEncryptionValue(this QuaberiaObject quaberiaObject)
        {
            // The flag comes from the resolved target, so a previous-value or task-property
            // reference reports its target's setting.
            return GetInputValue(quaberiaObject).UseEncryption;
        }

        private static string ReplaceEscapedSpecialCharacters(string val)
        {
            string returnValue = val;
            for (int i = 0; _razorEscapeRunningRegex.IsMatch(returnValue, i); i++)
            {
                var m = _razorEscapeRunningRegex.Match(returnValue, i);
                if (m.Value != "-@")
                {
                    i = m.Index;
                    returnValue = returnValue.Remove(i, 1);
                }
            }
            return returnValue;
        }

        private static bool RequiresRazor(string val, bool inStr = false)
        {
            bool requiresRazor = false;
            char c;
            int skipCounter = 0;
            for (int i = 0; i < val.Length; i++)
            {
                c = val[i];
                if (c != '@' && skipCounter % 2 != 0)
                {
                    requiresRazor = true;
                    break;
                }
                else if (!inStr && c == '@')
                {
                    skipCounter++;
                }
                else if (c == '\"')
                {
                    inStr = !inStr;
                }
            }

            return requiresRazor;
        }

        /// <summary>
        /// Walks left to right with the chosen regex. A "-@" match gets another @ after its dash,
        /// making "-@@"; any other match gets "@@" inserted before it. The start index then moves
        /// past the inserted text so the same match is not escaped twice.
        /// </summary>
        private static string EscapeSpecialCharacters(string val, bool isRunning)
        {
            string returnVal = val;
            int i = 0;
            Regex regex = isRunning ? _razorEscapeRunningRegex : _razorEscapeDesignerRegex;

            while (regex.IsMatch(returnVal, i))
            {
                var m = regex.Match(returnVal, i);
                if (m.Value == "-@")
                {
                    i = m.Index + 1;
                    returnVal = returnVal.Insert(i, "@");
                    i += 3;
                }
                else
                {
                    i = m.Index;
                    returnVal = returnVal.Insert(i, "@@");
                    i += 4;
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Text that is not already an absolute URI is combined with the working directory, and the
        /// combined form is kept only if FilePathHelper accepts it and it parses as absolute;
        /// otherwise the input is returned as given. For example "out\a.txt" under "C:\Jobs"
        /// becomes "C:\Jobs\out\a.txt". With autoCreateDirectory and isFile, "C:\Jobs\out" is then
        /// created unless it exists or has wildcards.
        /// </summary>
        private static string CheckFolderStructure(string uri, string workingDirectory, bool autoCreateDirectory, bool allowPathsWithWildcards, bool isFile)
        {
            // Verify path and if it is an absolute path
            Uri uriValue;
            if (!Uri.TryCreate(uri, UriKind.Absolute, out uriValue))
            {
                var newUriPath = Path.Combine(workingDirectory, uri);

                if (FilePathHelper.IsValidPath(newUriPath, allowPathsWithWildcards) && Uri.TryCreate(newUriPath, UriKind.Absolute, out uriValue))
                {
                    // the new path worked so set it as the return value
                    uri = newUriPath;
                }
            }

            // auto create directory if file doesn't exist
            if (uriValue != null && uriValue.IsFile && autoCreateDirectory)
            {
                var directoryPath = uri;

                if (isFile)
                {
                    directoryPath = Path.GetDirectoryName(directoryPath);
                }

                // make sure directory doesn't already exist and if it doesn't, create the folder
                if (!string.IsNullOrEmpty(directoryPath) && !FilePathHelper.PathContainsWildcards(directoryPath) && !Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
            }

            return uri;
        }

        /// <summary>
        /// With UseRazorEngine off, returns the value's text and sets escapeRazor to true, which
        /// ends the caller's loop. Otherwise it renders the text with a Context built from the
        /// runtime and active workflow's variables, object and connections. It takes escapeRazor
        /// from RazorHelper and throws with RazorHelper's error message if one was reported.
        /// </summary>
        private static string GetCalculatedValue(QuaberiaObject quaberiaObject, out bool escapeRazor)
        {
            string output = quaberiaObject.Value.ToString();
            escapeRazor = true;

            if (quaberiaObject.UseRazorEngine)
            {
                Context context = new Context(
                    RunTime.Variables,
                    RunTime.ActiveWorkflow.Variables,
                    RunTime.ActiveWorkflow.ContextVariables,
                    null,
                    RunTime.ActiveWorkflow.Object,
                    RunTime.ActiveWorkflow.PrimaryContextConnection,
                    RunTime.ActiveWorkflow.SecondaryContextConnection
                );

                RazorHelper razorHelper = new RazorHelper
                {
                    Template = output,
                    Context = context,
                    ReferencedAssemblies = new List<string>()
                };

                output = razorHelper.Render();

                escapeRazor = razorHelper.EscapeRazor;

                if (!string.IsNullOrEmpty(razorHelper.ErrorMessage))
                {
                    throw new Exception(razorHelper.ErrorMessage);
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the path unless ReadContentsOfFile is set. In that case a UriValue that is a
        /// well-formed absolute URI is downloaded as text. An existing file is read with
        /// RunTime.DefaultEncoding, passing through EncryptionHelper.Decrypt first when
        /// UseEncryption is set, while a missing file leaves the path as the result.
        /// </summary>
        private static string GetContentsValue(QuaberiaObject quaberiaObject, string path)
        {
            string output = path;

            // read the contents of the file if user specified
            if (quaberiaObject.ReadContentsOfFile)
            {
                if (quaberiaObject.Type == QuaberiaObjectType.UriValue && Uri.IsWellFormedUriString(path, UriKind.Absolute))
                {
                    output = new WebClient().DownloadString(path);
                }
                else if (File.Exists(path))
                {
                    // FileShare.ReadWrite lets the file be read while other processes have it open
                    // for writing.
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        if (quaberiaObject.UseEncryption)
                        {
                            using (var stream = EncryptionHelper.Decrypt(fs, false))
                            using (StreamReader sourceReader = new StreamReader(stream, RunTime.DefaultEncoding))
                            {
                                output = sourceReader.ReadToEnd();
                            }
                        }
                        else
                        {
                            using (StreamReader sourceReader = new StreamReader(fs, RunTime.DefaultEncoding))
                            {
                                output = sourceReader.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return output;
        }

        #endregion
    }
}
