/*
 * Creates an empty file and any missing folders. Failures go to the log, except when the file is
 * the log itself; then a console message avoids logging about the log.
 */
using System.IO;

namespace Quaberia.Initialiser.Helpers
{
    internal static class IOHelper
    {
        #region File related helpers

        internal static void CreateFile(string file)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // File.Create truncates an existing file to zero length, and Close releases the
                // handle at once.
                File.Create(file).Close();
            }
            catch (System.Exception Ex)
            {
                if (file == LogHelper.LogFile)
                {
                    System.Console.WriteLine($"Unable to create the file, '{file}'.");
                    return;
                }

                LogHelper.Log($"Unable to create the file, '{file}'.", Ex);
            }
        }

        #endregion File related helpers
    }
}
