// Starts the program (bin/Quaberia.exe) as users do, each start on a display of its own, and drives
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

        /// <summary>
        /// Points the program at a fresh working directory and starts bin/Quaberia.exe on a display
        /// of its own (xvfb-run), so that no other test's windows take its keyboard.
        /// </summary>
        public static Program Start(params string[] args)
        {
            var dataPath = Path.Combine(WorkflowHost.Init(), "start-" + Guid.NewGuid().ToString("N"));
            Quaberia.Core.Settings.Instance.DataPath = dataPath;
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../bin/Quaberia.exe"));
            var started = Path.Combine(WorkflowHost.NewFolder("display"), "started");
            var command = "echo $DISPLAY $$ $XAUTHORITY > '" + started + "'; exec mono '" + exe + "'" + string.Concat(args.Select(a => " '" + a + "'"));
            var info = new ProcessStartInfo("xvfb-run", "-a sh -c \"" + command + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            var program = new Program { Process = Process.Start(info) };
            while (!File.Exists(started) || File.ReadAllText(started).Trim().Split(' ').Length < 3)
            {
                if (program.Process.WaitForExit(100)) throw new InvalidOperationException("xvfb-run ended before the program started.");
            }
            var parts = File.ReadAllText(started).Trim().Split(' ');
            program.Display = parts[0];
            program.Pid = int.Parse(parts[1]);
            program.Authority = parts[2];
            return program;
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

        public class Program : IDisposable
        {
            public Process Process { get; set; }
            public string Display { get; set; }
            public int Pid { get; set; }
            public string Authority { get; set; }

            /// <summary>Runs xdotool on the program's display; returns its first output line (a window id for a search), or null on timeout.</summary>
            public string Xdo(int timeoutSeconds, params string[] args)
            {
                var info = new ProcessStartInfo("xdotool", string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
                info.EnvironmentVariables["DISPLAY"] = Display;
                info.EnvironmentVariables["XAUTHORITY"] = Authority;
                using (var process = System.Diagnostics.Process.Start(info))
                {
                    var output = process.StandardOutput.ReadLineAsync();
                    if (!process.WaitForExit(timeoutSeconds * 1000))
                    {
                        process.Kill();
                        return null;
                    }
                    return output.Result;
                }
            }

            /// <summary>Waits for the program, and xvfb-run after it, to end.</summary>
            public bool WaitForExit(int seconds)
            {
                return Process.WaitForExit(seconds * 1000);
            }

            public void Dispose()
            {
                if (!Process.HasExited)
                {
                    try { System.Diagnostics.Process.GetProcessById(Pid).Kill(); } catch (ArgumentException) { }
                    Process.WaitForExit(10000);
                }
                Process.Dispose();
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
