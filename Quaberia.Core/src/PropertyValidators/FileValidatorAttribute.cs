/*
 * Validates a QuaberiaObject holding one file path. PreValidate resolves the value and then
 * checks, in order, for a file name free of reserved characters, an existing parent directory and
 * an extension. It returns at the first failure with the reason in errorMessage. RuntimeValidate
 * requires an Input file to exist and otherwise reruns PreValidate. An object with no value passes
 * both.
 */
namespace Quaberia.Core.PropertyValidators
{
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Objects;

    public class FileValidatorAttribute : PropertyValidationAttribute
    {
        private FileType _fileType;

        public FileValidatorAttribute(FileType fileType)
        {
            this._fileType = fileType;
        }

        private bool ContainsInvalidChars(string filename, out string invalidChar)
        {
            invalidChar = string.Empty;
            // Same character class as FileListValidatorAttribute, matching any one of \ / : * ? "
            // < > |. The first match is returned.
            Regex regex = new Regex("[" + Regex.Escape(@"\/:*?""<>|") + "]");
            bool flag = regex.IsMatch(filename);
            if (flag)
            {
                invalidChar = regex.Match(filename).Value;
            }
            return flag;
        }

        protected override bool PreValidate(QuaberiaObject input, out string errorMessage)
        {
            bool flag = false;
            errorMessage = string.Empty;
            if (input.HasValue)
            {
                try
                {
                    string objectValue = QuaberiaObjectHelper.GetObjectValue(input, true, true, false);
                    // For a bare name like a.txt the directory part is empty and Directory.Exists
                    // reports it missing, so the value needs a directory.
                    string directoryName = System.IO.Path.GetDirectoryName(objectValue);
                    string path = System.IO.Path.GetFileName(objectValue);
                    string invalidChar = string.Empty;
                    // Only the file-name part is scanned, so for C:\out\a*.txt the error names
                    // '*'.
                    if (this.ContainsInvalidChars(path, out invalidChar))
                    {
                        errorMessage = string.Format("The file name contains an invalid character '{0}'", invalidChar);
                        return flag;
                    }
                    if (!Directory.Exists(directoryName))
                    {
                        errorMessage = string.Format("The directory '{0}' does not exist", directoryName);
                        return flag;
                    }
                    // report. fails here, since HasExtension needs a character after the final
                    // dot.
                    if (!System.IO.Path.HasExtension(objectValue))
                    {
                        errorMessage = string.Format("The file '{0}' has no extension", System.IO.Path.GetFileName(objectValue));
                        return flag;
                    }
                    flag = true;
                }
                catch (Exception exception)
                {
                    // An exception from resolving the value or from the path methods becomes the
                    // message, and the result is false.
                    errorMessage = exception.Message;
                }
                return flag;
            }
            return true;
        }

        /// <summary>
        /// For FileType.Input, the file must exist on disk at run time. Other file types repeat the
        /// pre-run checks.
        /// </summary>
        protected override bool RuntimeValidate(QuaberiaObject input, out string errorMessage)
        {
            bool flag = false;
            errorMessage = string.Empty;
            if (input.HasValue)
            {
                try
                {
                    string objectValue = QuaberiaObjectHelper.GetObjectValue(input, true, true, false);
                    if (this._fileType == FileType.Input)
                    {
                        // For Input only existence is checked at run time. The name, directory and
                        // extension checks are not repeated.
                        flag = System.IO.File.Exists(objectValue);
                        if (!flag)
                        {
                            errorMessage = string.Format("The file '{0}' did not exist when the task ran", objectValue);
                        }
                    }
                    else
                    {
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
