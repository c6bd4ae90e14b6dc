// Starts the program (bin/Quaberia.exe) as users do, under the display the tests run in, and drives
// its windows with xdotool.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaberia.Authentication.Core;
using Quaberia.Common.Encryption;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Tests.Shared;

namespace Quaberia.Tests
{
    public static class ProgramStart
    {
        /// <summary>The application data folder where the program keeps users.dta.</summary>
        public static string UsersFolder => Path.GetDirectoryName(Path.GetDirectoryName(RunTime.SettingsDbFile));

        /// <summary>
        /// Writes users.dta with one user, as UserManager.Save does; the previous file is put back
        /// when the returned object is disposed.
        /// </summary>
        public static IDisposable WriteUser(string folder, string username, string password)
        {
            var file = Path.Combine(folder, "users.dta");
            var previous = File.Exists(file) ? File.ReadAllBytes(file) : null;
            var user = new UserManager(folder).CreateNewUser();
            user.Username = username;
            user.Password = password;
            using (var fileStream = File.Create(file))
            using (var stream = EncryptionHelper.Encrypt(fileStream, false))
            {
                SerializeStreamHelper.Serialize(stream, new List<User> { user });
            }
            return new Restore(() => { if (previous == null) File.Delete(file); else File.WriteAllBytes(file, previous); });
        }

        /// <summary>Points the program at a fresh working directory and starts bin/Quaberia.exe.</summary>
        public static Process Start(params string[] args)
        {
            var dataPath = Path.Combine(WorkflowHost.Init(), "start-" + Guid.NewGuid().ToString("N"));
            Quaberia.Core.Settings.Instance.DataPath = dataPath;
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../bin/Quaberia.exe"));
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            var process = Process.Start(info);
            process.OutputDataReceived += (s, e) => System.IO.File.AppendAllText("/tmp/q053/test.out", e.Data + "\n");
            process.ErrorDataReceived += (s, e) => System.IO.File.AppendAllText("/tmp/q053/test.out", e.Data + "\n");
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>The log entries of the working directory the program last ran in, as "Type: Message".</summary>
        public static List<string> LogEntries()
        {
            RunTime.SetWorkingDirectory();
            try
            {
                using (var logDatabase = new LogDatabase())
                {
                    return logDatabase.LogTable.ToList().Select(l => l.LogType + ": " + l.Message).ToList();
                }
            }
            finally
            {
                Quaberia.Core.Settings.Instance.DataPath = WorkflowHost.Init();
                RunTime.SetWorkingDirectory();
            }
        }

        /// <summary>Runs xdotool and returns its first output line (a window id for a search), or null on timeout.</summary>
        public static string Xdo(int timeoutSeconds, params string[] args)
        {
            var info = new ProcessStartInfo("xdotool", string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadLineAsync();
                if (!process.WaitForExit(timeoutSeconds * 1000))
                {
                    process.Kill();
                    System.IO.File.AppendAllText("/tmp/q053/test.out", "XDO " + string.Join(" ", args) + " TIMEOUT\n");
                    return null;
                }
                System.IO.File.AppendAllText("/tmp/q053/test.out", "XDO " + string.Join(" ", args) + " -> " + output.Result + "\n");
                return output.Result;
            }
        }

        private class Restore : IDisposable
        {
            private readonly Action _action;
            public Restore(Action action) { _action = action; }
            public void Dispose() { _action(); }
        }
    }
}
