using SageDataObject120;
using System;
using System.Reflection;
using Quaberia.Core;

namespace WeltaFen.Sage50.Helpers
{
    /// <summary>
    /// Opens or closes data objects by name through reflection, so any SDO data object with Open or
    /// Close methods can be listed.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// open multiple files
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="files"></param>
        /// <param name="openMode"></param>
        public static bool OpenFiles(this WorkSpace ws, string[] files, OpenMode openMode)
        {
            // set the outputs
            bool success = true;

            // open each file in turn
            for (int i = 0; i < files.Length; ++i)
            {
                // get the name of the file we need to open
                string file = files[i];

                // Each file is tried on its own, so one failure is logged and the rest are still
                // opened; the result is false if any failed.
                try
                {
                    // create the file
                    object fileObj = ws.CreateObject(file);

                    // call the open method
                    fileObj.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, fileObj, new object[] { openMode });
                }
                catch (Exception ex)
                {
                    // log error
                    if (RunTime.CanLog) { RunTime.ActiveWorkflow.Log.Error(ex); }

                    // set outputs
                    success = false;
                }
            }
            // Files that opened are left open even when the result is false.
            return success;
        }

        public static bool OpenFiles(this WorkSpace ws, string[] files)
        {
            // With no mode given the files are opened in DenyNone mode.
            return OpenFiles(ws, files, OpenMode.DenyNone);
        }

        /// <summary>
        /// close the files we opened
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="files"></param>
        public static bool CloseFiles(this WorkSpace ws, string[] files)
        {
            // set the outputs
            bool success = true;

            // close each file in turn
            for (int i = 0; i < files.Length; ++i)
            {
                // get the name of the file we need to close
                string file = files[i];

                // Close is called on a newly created object for each name, not on the instance
                // OpenFiles created.
                try
                {
                    // create the file
                    object fileObj = ws.CreateObject(file);

                    // call the close method
                    fileObj.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, fileObj, null);
                }
                catch (Exception ex)
                {
                    // log error
                    if (RunTime.CanLog) { RunTime.ActiveWorkflow.Log.Error(ex); }

                    // set outputs
                    success = false;
                }
            }
            // Like OpenFiles, one failure does not stop the loop; true only if every close
            // succeeded.
            return success;
        }
    }
}
