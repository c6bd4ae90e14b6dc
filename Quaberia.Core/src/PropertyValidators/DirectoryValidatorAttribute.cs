/*
 * Checks that a QuaberiaObject's value names a usable directory. An object with no value passes.
 * Otherwise the value is resolved to a string and rejected if it holds an invalid path character.
 * It must then exist unless TaskWillCreateDirectory is set. Failures return false with the reason
 * in errorMessage.
 */
namespace Quaberia.Core.PropertyValidators
{
    using System;
    using System.IO;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Objects;

    public class DirectoryValidatorAttribute : PropertyValidationAttribute
    {
        public DirectoryValidatorAttribute(bool willCreateDirectory = false)
        {
            this.TaskWillCreateDirectory = willCreateDirectory;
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
                    // IndexOfAny gives the position of the first invalid character, or -1 when
                    // there is none, and the error quotes that character.
                    int num = objectValue.IndexOfAny(System.IO.Path.GetInvalidPathChars());
                    if (num == -1)
                    {
                        // With TaskWillCreateDirectory set, a path that does not exist yet still
                        // passes.
                        if (this.TaskWillCreateDirectory || Directory.Exists(objectValue))
                        {
                            flag = true;
                        }
                        else
                        {
                            errorMessage = string.Format("The directory {0} does not exist", objectValue);
                        }
                    }
                    else
                    {
                        errorMessage = string.Format("The path contains an invalid character '{0}'", objectValue[num]);
                    }
                }
                catch (Exception exception)
                {
                    // Any exception while resolving or checking the path becomes the message, and
                    // the result stays false.
                    errorMessage = exception.Message;
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        public bool TaskWillCreateDirectory { get; set; }
    }
}
