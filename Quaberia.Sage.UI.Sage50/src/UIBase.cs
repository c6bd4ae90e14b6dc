/*
 * This base task shows a Sage 50 form. RunInternal reports progress, checks through
 * LaunchServices15 that the application is running, calls the subclass's ShowForm, and records
 * success or failure in LastResult.
 */
using System;
using System.Xml.Serialization;
using SDOAPPLib;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.UI.Sage50.Objects;

namespace Quaberia.Sage.UI.Sage50
{
    [Serializable]
    public abstract class UIBase : Task, ILicense
    {
        public ControlsEnum Control { get; set; }
        public QuaberiaObject ControlValue { get; set; }

        public UIBase()
        {
            Name = "Base Task";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            try
            {
                var launchServices = new LaunchServices15();

                // If the application is not running, the throw skips ShowForm and reaches the
                // catch, so LastResult becomes Fail.
                if (!launchServices.ApplicationRunning)
                    throw new Exception("Sage 50 needs to be running to be able to display forms.");

                ShowForm(log);

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so callers must read LastResult to learn the
                // outcome.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();

            // The same output created above is returned on both paths.
            return output;
        }

        public abstract void ShowForm(ILog log);
    }
}
