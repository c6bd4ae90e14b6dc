/*
 * Adapts an external XSLT builder extension to the ITextEditor interface, with XSLTBuilderHelper
 * as the gate. SetTextAsync stores the input only when the extension is installed, and ShowDialog
 * launches it for Task only when it is also enabled in settings. When the gate fails, both throw
 * one fixed message. ShowWarningMessage and SetShowWarningMessage compare text against that exact
 * message, so the user can switch off this one warning through a shared RunTime flag while every
 * other message still shows.
 */
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Windows.Forms;

namespace Quaberia.Documents.XML.Forms
{
    internal class XsltEditor : ITextEditor
    {
        public XsltEditor() { }

        public object[] AdditionalParams { get; set; }
        public Task Task { get; set; }
        /// <summary>
        /// Holds whatever SetTextAsync stored; it stays null until then, and ShowDialog never
        /// updates it, so GetText returns the stored input as is.
        /// </summary>
        private QuaberiaObject _xslt { get; set; }

        public QuaberiaObject GetText()
        {
            return _xslt;
        }

        public System.Threading.Tasks.Task SetTextAsync(QuaberiaObject input)
        {
            // Only installation is checked here, so a disabled builder still accepts text; the
            // settings check happens in ShowDialog.
            if (XSLTBuilderHelper.IsInstalled)
            {
                _xslt = input;
                return System.Threading.Tasks.Task.CompletedTask;
            }

            throw new Exception("The XSLT Builder extension is not installed or disabled, so the default text editor will be opened.\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, you can enable it from the Options form (Tools → Options)");
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            try
            {
                // Both conditions must hold, for example installed but DisableXsltBuilder true
                // still throws.
                if (XSLTBuilderHelper.IsInstalled && !Core.Settings.Instance.DisableXsltBuilder)
                {
                    XSLTBuilderHelper.Launch(Task);
                }
                else
                {
                    throw new Exception("The XSLT Builder extension is not installed or disabled, so the default text editor will be opened.\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, you can enable it from the Options form (Tools → Options)");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // OK comes back whenever Launch returns without throwing, whatever the builder did.
            return DialogResult.OK;
        }

        public bool ShowWarningMessage(string msg)
        {
            // Returns false only for the exact builder-missing message after the flag has been
            // cleared; any other text, even a near match, is always shown.
            if (msg == "The XSLT Builder extension is not installed or disabled, so the default text editor will be opened.\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, you can enable it from the Options form (Tools → Options)" && !RunTime.ShowXsltEditorWarningMessage)
            {
                return false;
            }

            return true;
        }

        public void SetShowWarningMessage(string msg)
        {
            // Only the exact builder-missing message clears the flag; other messages leave it
            // untouched.
            if (msg == "The XSLT Builder extension is not installed or disabled, so the default text editor will be opened.\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, you can enable it from the Options form (Tools → Options)")
            {
                RunTime.ShowXsltEditorWarningMessage = false;
            }
        }
    }
}
