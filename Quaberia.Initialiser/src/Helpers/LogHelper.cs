/*
 * Writes progress and error messages to the console and to a log file in the working directory's
 * Data folder, creating the file on demand through IOHelper. Each entry point echoes to the
 * console first, then appends timestamped lines. Passing clear empties the file before writing,
 * which Program does with its first message of a run. If the file cannot be created, messages
 * reach only the console.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quaberia.Initialiser.Helpers
{
    internal static class LogHelper
    {
        #region Log related private properties
        /// <summary>
        /// Rebuilt on each read; IOHelper compares paths against it to spot failures while creating
        /// the log itself.
        /// </summary>
        internal static string LogFile => Path.Combine(Consts.WorkingDirectory, "Data", Consts.LogFileName);
        #endregion Log related private properties

        #region Logging helpers
        /// <summary>
        /// Creates the log when it is missing; only the first message of a run (clear) empties it.
        /// </summary>
        public static void LogMessage(string message, bool clear = false)
        {
            Console.WriteLine(message ?? "");

            if (!File.Exists(LogFile)) IOHelper.CreateFile(LogFile);

            // Checked again because CreateFile swallows its own errors.
            if (File.Exists(LogFile))
            {
                if (clear)
                {
                    File.WriteAllText(LogFile, "");
                }

                File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {message}" });
            }
        }

        public static void LogException(Exception ex, bool clear = false)
        {
            Console.WriteLine(GetExceptionMessage(ex) ?? "");

            if (!File.Exists(LogFile)) IOHelper.CreateFile(LogFile);

            if (File.Exists(LogFile))
            {
                if (clear)
                {
                    File.WriteAllText(LogFile, "");
                }

                File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {GetExceptionMessage(ex)}" });

                // Stack trace lines are written only when present; an exception that was never
                // thrown has none.
                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {ex.StackTrace}" });
                }
            }
        }

        /// <summary>
        /// Works like LogException but writes a caption line first; ex may be null, in which case
        /// only the caption is written.
        /// </summary>
        public static void Log(string message, Exception ex, bool clear = false)
        {
            Console.WriteLine(message ?? "");

            if (ex != null)
            {
                Console.WriteLine(GetExceptionMessage(ex));
            }

            if (!File.Exists(LogFile)) IOHelper.CreateFile(LogFile);

            if (File.Exists(LogFile))
            {
                if (clear)
                {
                    File.WriteAllText(LogFile, "");
                }

                File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {message}" });

                if (ex != null)
                {
                    File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {GetExceptionMessage(ex)}" });
                    File.AppendAllLines(LogFile, new List<string> { $"[{DateTime.Now:yyy-MM-dd HH:mm:ss}] {ex.StackTrace}" });
                }
            }
        }

        /// <summary>
        /// Follows InnerException down to the innermost exception and returns its message. For
        /// example, a wrapper around a file-not-found error yields only the file-not-found text,
        /// while the stack trace logged beside it is still the outer exception's.
        /// </summary>
        private static string GetExceptionMessage(Exception ex)
        {
            if (ex.InnerException != null)
            {
                return GetExceptionMessage(ex.InnerException);
            }

            return ex.Message;
        }
        #endregion Logging helpers
    }
}
