#region Imports

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.Tasks
{
    /// <summary>
    /// Starts a process.
    /// </summary>
    [Serializable]
    [System("Other", "Quaberia")]
    [Task("Start Process", "Workflow")]
    [HelpLink("quaberia-core/start-process.html")]
    public class StartProcessTask : Quaberia.Core.Task
    {
        #region Properties

        /// <summary>
        /// The name of the application or file you want to launch e.g notepad.exe
        /// </summary>
        [Category("Process Settings"), DisplayName("Input"), Description("The name of the application or file you want to launch e.g notepad.exe")]
        public QuaberiaObject Input { get; set; }

        /// <summary>
        /// Additional parameters to be appended to the application e.g. myfile.txt /print
        /// </summary>
        [Category("Process Settings"), DisplayName("Arguments"), Description("Additional parameters to be appended to the application e.g. myfile.txt /print")]
        public QuaberiaObject Arguments { get; set; }

        /// <summary>
        /// If Quaberia should wait for the process to complete.
        /// </summary>
        [Category("Process Settings"), DisplayName("Wait For Process"), Description("If Quaberia should wait for the process to complete.")]
        public bool WaitForProcess { get; set; }

        /// <summary>
        /// The timeout Quaberia should wait before continuing.
        /// </summary>
        [Category("Process Settings"), DisplayName("Timeout"), Description("The timeout Quaberia should wait before continuing.")]
        public int TimeOut { get; set; }

        /// <summary>
        /// If Quaberia should print the given document.
        /// </summary>
        [Category("Process Settings"), DisplayName("Print"), Description("If Quaberia should print the given document.")]
        public bool Print { get; set; }

        /// <summary>
        /// Optionally output the message from the application to the logs or to a file.
        /// </summary>
        [Category("Process Settings"), DisplayName("Output Type"), Description("Optionally output the message from the application to the logs or to a file.")]
        public OutputTypeEnum OutputType { get; set; }

        /// <summary>
        /// The file to save the exported records to.
        /// </summary>
        [Category("File Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Specify how a new window should appear when the system starts a process.
        /// </summary>
        [Category("Process Settings"), DisplayName("Window Style"), Description("Specify how a new window should appear when the system starts a process.")]
        public ProcessWindowStyle WindowStyle { get; set; }

        /// <summary>
        /// Optionally specify a working directory to start your app in.
        /// </summary>
        [Category("Process Settings"), DisplayName("Working Directory"), Description("Optionally specify a working directory to start your app in.")]
        public QuaberiaObject WorkingDirectory { get; set; }


        public enum OutputTypeEnum
        {
            Discard, File, Log
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Task Constructor.
        /// </summary>
        public StartProcessTask()
            : base()
        {
            Name = "Start Process";
            Input = new QuaberiaObject();
            Arguments = new QuaberiaObject();
            // The default wait is 5000, but TimeOut is never read in the run. WaitForExit waits
            // with no limit.
            TimeOut = 5000;
            OutputType = OutputTypeEnum.Discard;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            WindowStyle = ProcessWindowStyle.Normal;
            WorkingDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue);
        }

        #endregion

        #region Override

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();
            try
            {
                // This is only a warning. The process still runs, and the captured output is then
                // read and dropped.
                if (OutputType == OutputTypeEnum.File && !OutputFile.HasValue)
                {
                    log.Warning("You have specified an output type of file but not specified an output file. The process will execute but without writing the response to a file.");
                }

                string inputString = Input;

                ProcessStartInfo psi = new ProcessStartInfo(inputString);

                // UseShellExecute is on only when printing, so the shell can use the Print verb set below.
                psi.UseShellExecute = Print;

                if (Print)
                {
                    psi.Verb = "Print";
                }

                // Printing and hidden windows both suppress window creation.
                if (Print || WindowStyle == ProcessWindowStyle.Hidden)
                {
                    psi.CreateNoWindow = true;
                }

                psi.WindowStyle = WindowStyle;

                if (Arguments.IsNotNullOrEmpty())
                {
                    psi.Arguments = Arguments;
                }
                
                log.Debug($"Starting process '{inputString}'");

                // Standard output is redirected only when it will be used. Redirecting needs
                // UseShellExecute false, which is set again here.
                if (OutputType != OutputTypeEnum.Discard)
                {
                    psi.RedirectStandardOutput = true;
                    psi.UseShellExecute = false;
                }
                                

                if (WorkingDirectory.HasValue)
                {
                    psi.WorkingDirectory = WorkingDirectory;
                }
                

                Process process = new Process();
                process.StartInfo = psi;
                process.Start();

                string stdOut = OutputType != OutputTypeEnum.Discard ? process.StandardOutput.ReadToEnd() : null;

                // Without WaitForProcess, ReadToEnd above still blocks until the process closes
                // its output whenever output is captured.
                if (WaitForProcess)
                {
                    process.WaitForExit();
                }

                if (OutputType != OutputTypeEnum.Discard)
                {
                    if (OutputType == OutputTypeEnum.File)
                    {
                        if (OutputFile.HasValue)
                        {
                            using (Stream stream = OutputFile.OpenWrite("Output File"))
                            {
                                using (StreamWriter sw = new StreamWriter(stream, RunTime.DefaultEncoding))
                                {
                                    sw.Write(stdOut);
                                }
                            }
                        }                        
                    }
                    else if (OutputType == OutputTypeEnum.Log)
                    {
                        log.Info(stdOut);
                    }
                }


                // A successful run passes its input straight through as the result, not the
                // process output.
                result = input;
                LastResult = ResultCode.Success;

            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
        #endregion
    }
}
