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
    /// Condition task that asks the user a question in a message box and sets ConditionMet from the
    /// answer, which decides the workflow branch. Outside UI mode it uses DefaultReturnValue and
    /// shows nothing.
    /// </summary>
    [Serializable]
    [System("Other", "User Interface")]
    [Task("Message Box", "Workflow")]
    [HelpLink("user-interface/message-box.html")]
    public class MessageBox : ConditionTask
    {
        #region Properties - Used for input
        /// <summary>
        /// The caption to display in the message box
        /// </summary>
        [Category("Settings"), DisplayName("Caption"), Description("The caption to display in the message box")]
        public QuaberiaObject Caption
        {
            get;
            set;
        }
 
        /// <summary>
        /// The input to display in the message box
        /// </summary>
        [Category("Settings"), DisplayName("Input"), Description("The message to display in the message box")]
        public QuaberiaObject Input
        {
            get;
            set;
        }

        /// <summary>
        /// The buttons to display on the message box
        /// </summary>
        [Category("Settings"), DisplayName("Message Box Buttons"), Description("The buttons to display on the message box")]
        public QuaberiaMessageBoxButtons Buttons
        {
            get;
            set;
        }

        /// <summary>
        /// The default return value, to be used when Quaberia is running in non-UI mode.
        /// </summary>
        [Category("Settings"), DisplayName("Default Answer"), Description("The default return value to be used when Quaberia is running in the background and the message box cannot be displayed")]
        public bool DefaultReturnValue
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Only these three button sets are offered because the answer must reduce to a yes or no
        /// condition.
        /// </summary>
        public enum QuaberiaMessageBoxButtons
        {
            OK,
            OKCancel,
            YesNo
        }

        #region Constructor
        public MessageBox() : base()
        {
            Name = "Message Box";
            Caption = new QuaberiaObject("Quaberia");
            Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Buttons = QuaberiaMessageBoxButtons.OK;
            // Outside UI mode the condition is false unless this is changed.
            DefaultReturnValue = false;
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

            try
            {
                string message = (string)this.Input;

                if (RunTime.UIMode)
                {
                    // No owner window is passed, so the box is not tied to the designer form.
                    var result = System.Windows.Forms.MessageBox.Show(message, (string)this.Caption, ToMessageBoxButtons(this.Buttons));

                    // OK and Yes count as met; Cancel, No or closing the box count as not met.
                    // With the OK button set, the condition is always met in UI mode.
                    if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.ConditionMet = true;
                    }
                    else
                    {
                        this.ConditionMet = false;
                    }
                }
                else
                {
                    this.ConditionMet = this.DefaultReturnValue;
                    log.Debug($"The default answer ({this.DefaultReturnValue}) was returned because Quaberia is running in non-UI mode");
                }

                this.LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);

                this.LastResult = ResultCode.Fail;
            }

            // The base condition task runs after ConditionMet is set, even after a failure, and
            // its result is what this task returns.
            var baseResult = base.RunInternal(progress, log, input);

            progress.Complete();
            return baseResult;
        }

        private System.Windows.Forms.MessageBoxButtons ToMessageBoxButtons(QuaberiaMessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case QuaberiaMessageBoxButtons.OK:
                    return System.Windows.Forms.MessageBoxButtons.OK;

                case QuaberiaMessageBoxButtons.OKCancel:
                    return System.Windows.Forms.MessageBoxButtons.OKCancel;

                case QuaberiaMessageBoxButtons.YesNo:
                    return System.Windows.Forms.MessageBoxButtons.YesNo;

                // An unknown value falls back to a single OK button.
                default:
                    return System.Windows.Forms.MessageBoxButtons.OK;
            }
        }
        #endregion
    }
}
