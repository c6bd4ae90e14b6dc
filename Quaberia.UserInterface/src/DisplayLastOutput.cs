using System;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace Quaberia.UserInterface
{
    /// <summary>
    /// Task that opens the file named by Input with whatever application Windows associates with
    /// it, and passes the incoming result through unchanged.
    /// </summary>
    [Serializable]
    [System("Other", "User Interface")]
    [Task("Display Last Output", "Workflow")]
    [HelpLink("user-interface/display-last-result.html")]
    public class DisplayLastOutput : Task
    {
        #region Properties - Used for input
        /// <summary>
        /// Name of the file you wish to display using the default Windows viewer
        /// </summary>
        [Category("Settings"), DisplayName("Input"), Description("Name of the file you want to display using the default Windows viewer")]
        public QuaberiaObject Input
        {
            get;
            set;
        }
        #endregion
        #region Constructor
        public DisplayLastOutput() : base()
        {
            Name = "Display Last Output";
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
            // The incoming result is returned as is, whether or not the file opened, so the next
            // task sees the same value.
            QuaberiaObject result = input;
            try
            {
                // Open the file with its native application
                Process.Start((string)this.Input);

                this.LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // A missing file or one with no associated application throws here; the failure is
                // logged and marked rather than thrown on.
                log.Error(ex);

                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return result;
        }
        #endregion
    }
}
