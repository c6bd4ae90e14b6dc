using System;
using System.IO;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.UserInterface
{
    /// <summary>
    /// Task that writes the Input text to the log at Information level and returns that text as its
    /// result.
    /// </summary>
    [Serializable]
    [System("Other", "User Interface")]
    [Task("Log Info Message", "Workflow")]
    [HelpLink("user-interface/log-info-message.html")]
    public class LogInfoMessage : Task
    {
        #region Properties - Used for input
        /// <summary>
        /// The Info level message you wish to log
        /// </summary>
        [Category("Settings"), DisplayName("Input"), Description("")]
        public QuaberiaObject Input
        {
            get;
            set;
        }
        #endregion
        #region Constructor
        public LogInfoMessage() : base()
        {
            Name = "Log Info Message";
            Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
        #endregion
        #region Methods
        /// <summary>
        /// The main method that is executed when the task is called to run. The method is supplied with a instance of a ILog object
        /// to record log messages, an input object which is the result of the preceeding task, and an instance of the progress
        /// object that can be used to report on the status of the task.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // If the conversion or logging throws, the empty object is returned instead of the
            // message.
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                string message = (string)this.Input;

                // Print any text entered to the log at the Information log level
                log.Info(message);

                // Return the input
                result = (QuaberiaObject)message;

                this.LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);

                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
        #endregion
    }
}
