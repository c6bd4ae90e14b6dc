/*
 * Validates a value that holds one or more file paths. GetFileList turns the object into a list,
 * wrapping a single value as a one-item list, and enforces the optional minimum and maximum
 * counts. PreValidate checks each path for reserved characters in the file name, then for an
 * existing parent directory, then for an extension, and stops at the first failure.
 * RuntimeValidate reapplies the count limits and, for FileType.Input, requires each file to exist.
 * Objects with no value pass both checks.
 */
namespace Quaberia.Core.PropertyValidators
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Objects;

    public class FileListValidatorAttribute : PropertyValidationAttribute
    {
        private FileType _fileType;
        /// <summary>
        /// -1 means no bound. GetFileList applies a bound only when it is above zero, so 0 also
        /// disables it.
        /// </summary>
        private int _maxEntries = -1;
        private int _minEntries = -1;

        public FileListValidatorAttribute(FileType fileType)
        {
            this._fileType = fileType;
        }

        public FileListValidatorAttribute(FileType fileType, int minEntries)
        {
            this._fileType = fileType;
            this._minEntries = minEntries;
        }

        public FileListValidatorAttribute(FileType fileType, int minEntries, int maxEntries)
        {
            this._fileType = fileType;
            this._minEntries = minEntries;
            this._maxEntries = maxEntries;
        }

        private bool ContainsInvalidChars(string filename, out string invalidChar)
        {
            invalidChar = string.Empty;
            // Builds a character class matching any one of \ / : * ? " < > |. Regex.Escape keeps
            // \, *, ? and | literal inside the brackets.
            Regex regex = new Regex("[" + Regex.Escape(@"\/:*?""<>|") + "]");
            bool flag = regex.IsMatch(filename);
            if (flag)
            {
                // Match returns the first reserved character, e.g. ':' for a:b.txt.
                invalidChar = regex.Match(filename).Value;
            }
            return flag;
        }

        private bool GetFileList(QuaberiaObject input, out List<string> files, out string errorMessage)
        {
            errorMessage = string.Empty;
            // A ListValue object is taken through its explicit conversion to List<string>, and any
            // other kind is resolved to one string.
            if (input.Type == QuaberiaObjectType.ListValue)
            {
                files = (List<string>) input;
            }
            else
            {
                files = new List<string>();
                files.Add(QuaberiaObjectHelper.GetObjectValue(input, true, true, false));
            }
            // Example: with _minEntries 2 and one path the message is "There must be at least 2
            // files". With 1 the plural s is dropped.
            if ((this._minEntries > 0) && (files.Count < this._minEntries))
            {
                errorMessage = string.Format("There must be at least {0} file{1}", this._minEntries, (this._minEntries == 1) ? string.Empty : "s");
                return false;
            }
            if ((this._maxEntries > 0) && (files.Count > this._maxEntries))
            {
                errorMessage = string.Format("There must be no more than {0} file{1}", this._maxEntries, (this._maxEntries == 1) ? string.Empty : "s");
                return false;
            }
            return true;
        }

        protected override bool PreValidate(QuaberiaObject input, out string errorMessage)
        {
            bool flag = true;
            errorMessage = string.Empty;
            if (input.HasValue)
            {
                List<string> list;
                // A count failure returns at once with GetFileList's message.
                if (!this.GetFileList(input, out list, out errorMessage))
                {
                    return false;
                }
                try
                {
                    foreach (string str in list)
                    {
                        // For a bare name such as a.txt the directory part is empty, and
                        // Directory.Exists reports that as missing, so every entry needs a
                        // directory.
                        string directoryName = System.IO.Path.GetDirectoryName(str);
                        string path = System.IO.Path.GetFileName(str);
                        string invalidChar = string.Empty;
                        // Only the file-name part is scanned for reserved characters, not the
                        // directory part.
                        if (this.ContainsInvalidChars(path, out invalidChar))
                        {
                            errorMessage = string.Format("The file name contains an invalid character '{0}'", invalidChar);
                            flag = false;
                            break;
                        }
                        if (!Directory.Exists(directoryName))
                        {
                            errorMessage = string.Format("The directory '{0}' does not exist", directoryName);
                            flag = false;
                            break;
                        }
                        // HasExtension needs at least one character after the last dot, so report.
                        // fails.
                        if (!System.IO.Path.HasExtension(str))
                        {
                            errorMessage = string.Format("The file '{0}' has no extension", System.IO.Path.GetFileName(str));
                            flag = false;
                            break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // An exception from the path methods ends the loop, with its message as the
                    // error.
                    errorMessage = exception.Message;
                    flag = false;
                }
                return flag;
            }
            return true;
        }

        /// <summary>
        /// For FileType.Input, each listed path must exist, and the first missing path ends the
        /// check with its name. Other file types rerun PreValidate.
        /// </summary>
        protected override bool RuntimeValidate(QuaberiaObject input, out string errorMessage)
        {
            bool flag = false;
            errorMessage = string.Empty;
            if (input.HasValue)
            {
                try
                {
                    if (this._fileType == FileType.Input)
                    {
                        List<string> list;
                        // The count limits apply again here, and a failure returns false with that
                        // message.
                        if (!this.GetFileList(input, out list, out errorMessage))
                        {
                            return flag;
                        }
                        foreach (string str in list)
                        {
                            // The loop stops at the first missing file.
                            flag = System.IO.File.Exists(str);
                            if (!flag)
                            {
                                errorMessage = string.Format("The file '{0}' does not exist", str);
                                return flag;
                            }
                        }
                    }
                    else
                    {
                        // Any type other than Input gets the same checks as PreValidate, including
                        // the count limits.
                        flag = this.PreValidate(input, out errorMessage);
                    }
                }
                catch (Exception exception)
                {
                    errorMessage = exception.Message;
                    flag = false;
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }
    }
}
