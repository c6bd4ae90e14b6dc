// Shared by every test project: lays out a working directory, writes workflow files as the
// designer saves them, and runs them through Quaberia.Core's RunTime as the program does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;

namespace Quaberia.Tests.Shared
{
    /// <summary>Keeps every message a run logs.</summary>
    public class MemoryLog : ILog
    {
        public List<string> Infos { get; } = new List<string>();
        public List<string> Warnings { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();
        public bool GlobalDebugLoggingEnabled { get; set; }
        public bool TaskDebugLoggingEnabled { get; set; }
        public event EventHandler<LogEventArgs> MessageLogged;

        public void Info(string value) => Infos.Add(value);
        public void Debug(string value, LogLevelEnum logLevel = LogLevelEnum.Task) => Infos.Add(value);
        public void Warning(string value) => Warnings.Add(value);
        public void Warning(Exception value) => Warnings.Add(value.ToString());
        public void Warning(string message, Exception value) => Warnings.Add(message + " " + value);
        public void Error(string value) => Errors.Add(value);
        public void Error(Exception value) => Errors.Add(value.ToString());
        public void Error(string message, Exception value) => Errors.Add(message + " " + value);
        public string All => string.Join(Environment.NewLine, Infos) + Environment.NewLine + string.Join(Environment.NewLine, Warnings) + Environment.NewLine + string.Join(Environment.NewLine, Errors);
    }

    public static class WorkflowHost
    {
        private static string _root;

        /// <summary>Points the DataPath setting at a fresh folder and creates the working directory there.</summary>
        public static string Init()
        {
            if (_root == null)
            {
                if (!File.Exists(RunTime.ConnectionTypesFile))
                {
                    RunInitialiser();
                }
                _root = Path.Combine(Path.GetTempPath(), "quaberia-tests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(_root);
                Quaberia.Core.Settings.Instance.DataPath = _root;
                RunTime.SetWorkingDirectory();
                RunTime.CreateDirectories();
                RunTime.CreateFiles();
            }
            return _root;
        }

        /// <summary>Creates and upgrades the Quaberia and log databases of the working directory, as the program's startup does; with truth, also starts the Truth store on an open Quaberia database connection.</summary>
        public static void InitDatabases(bool truth = false)
        {
            Init();
            RunTime.UpdateDatabaseSettings();
            RunTime.CreateLogDatabase(out var created);
            using (var database = new QuaberiaDatabase()) database.Upgrade();
            using (var logDatabase = new LogDatabase()) logDatabase.Upgrade(created);
            if (truth)
            {
                RunTime.SetTruthInstance(new Quaberia.Core.Objects.Truth(new TruthCoreDatabase(DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetQuaberiaDatabaseConnection()))));
            }
        }

        /// <summary>The program folder: bin/ of the first folder above the test assembly that has bin/Quaberia.Initialiser.exe.</summary>
        public static string ProgramFolder
        {
            get
            {
                var folder = new DirectoryInfo(Path.GetDirectoryName(typeof(WorkflowHost).Assembly.Location));
                while (!File.Exists(Path.Combine(folder.FullName, "bin", "Quaberia.Initialiser.exe")))
                {
                    folder = folder.Parent;
                }
                return Path.Combine(folder.FullName, "bin");
            }
        }

        /// <summary>Runs the initialiser of the program folder, which writes the task library and connection-type catalogues, as the program's startup does.</summary>
        public static void RunInitialiser()
        {
            using (var process = Process.Start(new ProcessStartInfo(Path.Combine(ProgramFolder, "Quaberia.Initialiser.exe")) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
            }
        }

        /// <summary>A new empty folder under the working directory, for a test's input and output files.</summary>
        public static string NewFolder(string name)
        {
            var folder = Path.Combine(Init(), "files", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Saves a workflow of the given tasks under My Workflows, as the designer does.</summary>
        public static string Save(string name, params Task[] tasks)
        {
            Init();
            var workflow = new Workflow { Name = name, UseMutex = false };
            workflow.Tasks.AddRange(tasks);
            var path = Path.Combine(RunTime.WorkflowDirectory, name + ".wkf");
            SerializeHelper.Serialize(path, workflow);
            return path;
        }

        /// <summary>Runs a saved workflow file and returns the workflow as it ran, with its log.</summary>
        public static (Workflow Workflow, MemoryLog Log) Run(string path, object input = null, ReportingService reporting = null)
        {
            var log = new MemoryLog();
            RunTime.RunWorkflow(path, new NullProgress(), log, reporting, input == null ? new QuaberiaObject() : new QuaberiaObject(input));
            return (RunTime.ActiveWorkflow, log);
        }

        /// <summary>Saves the tasks as a workflow and runs it.</summary>
        public static (Workflow Workflow, MemoryLog Log) SaveAndRun(string name, object input, params Task[] tasks)
        {
            return Run(Save(name, tasks), input);
        }
    }

    /// <summary>Cancels the run at its first progress update, as a user's Cancel does once a row has been read.</summary>
    public class CancelAfterFirstRow : IProgress
    {
        public bool Cancelled { get; set; }
        public void Cancel() => Cancelled = true;
        public void Complete() { }
        public void Update(int progress) => Cancelled = true;
    }
}
