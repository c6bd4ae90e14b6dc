/*
 * Switches the Windows default printer for the lifetime of an instance and puts back the earlier
 * default when the instance is disposed. The constructor takes a snapshot of the installed printer
 * names. SetDefaultPrinterName checks the requested name against that snapshot, records the
 * default that was in effect before the first change, calls the winspool SetDefaultPrinter
 * function and then reads the default back to confirm it. Dispose passes the recorded name to
 * SetDefaultPrinter when ResetDefaultPrinter is true. Failures are logged through the optional
 * ILog and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using Quaberia.Core.Interfaces;

namespace Quaberia.Printing
{
    public class PrinterHelper : IDisposable
    {
        /// <summary>
        /// Default printer seen before this instance first changed it; null means Dispose has
        /// nothing to restore.
        /// </summary>
        string _oldDefaultPrinter;
        ILog _log;

        public PrinterHelper(ILog log) 
        {
            _log = log; 
            _oldDefaultPrinter = null;
            ResetDefaultPrinter = true;
            InstalledPrinters = null;
            try
            {
                // The snapshot is taken only once, so printers added later are not found by
                // SetDefaultPrinterName; if it fails, the property stays null and every later set
                // attempt fails.
                InstalledPrinters = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
            }
            catch (Exception ex) 
            {
                _log?.Error("An error occurred while attempting to identify the available printer names", ex); 
            }
        }

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);

        /// <summary>
        /// A restore happens only when a change was recorded and ResetDefaultPrinter has not been
        /// set to false.
        /// </summary>
        public void Dispose()
        {
            if (ResetDefaultPrinter && _oldDefaultPrinter != null)
                SetDefaultPrinter(_oldDefaultPrinter);
        }

        public string[] InstalledPrinters { get; set; }
        public bool ResetDefaultPrinter { get; set; }

        public bool GetDefaultPrinterName(out string defaultPrinterName)
        {
            defaultPrinterName = null;
            try
            {
                PrinterSettings settings = new PrinterSettings();
                if (settings != null)
                {
                    if (settings.PrinterName != null)
                        defaultPrinterName = settings.PrinterName.Equals(Consts.NoDefaultPrinterString) ? string.Empty : settings.PrinterName;
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log?.Error("An error occurred while attempting to identify the current default printer", ex);
            }
            return false;
        }

        public bool SetDefaultPrinterName(string printerName)
        {
            try
            {
                if (InstalledPrinters != null)
                {
                    if (InstalledPrinters.Any(t => t.Equals(printerName)))
                    {
                        string currentDefaultPrinterName;
                        // If the requested printer is already the default, nothing is changed and
                        // the method returns false without logging.
                        if (GetDefaultPrinterName(out currentDefaultPrinterName) && !currentDefaultPrinterName.Equals(printerName))
                        {
                            // Only the first change is recorded, so after switching from A to B
                            // and then to C, Dispose restores A.
                            if (_oldDefaultPrinter == null)
                                _oldDefaultPrinter = currentDefaultPrinterName;
                            SetDefaultPrinter(printerName);

                            string newDefaultPrinterName;
                            // The native call's return value is ignored, and success is judged by
                            // reading the default back.
                            if (!GetDefaultPrinterName(out newDefaultPrinterName) || !printerName.Equals(newDefaultPrinterName))
                            {
                                // Clearing the record means Dispose will not restore anything
                                // after a failed switch.
                                _oldDefaultPrinter = null;
                                _log?.Error("The default printer name was not updated to '" + printerName + "', check that your user has the permissions necessary to set the default printer.");
                            }
                            else
                                return true;
                        }
                    }
                    else
                    {
                        _log?.Error("Could not find a default printer with name '" + printerName + "'.");
                    }
                }
                else 
                {
                    _log?.Error("Could not get a list of available printers.");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("An error occurred while attempting to set '" + printerName + "' as the default printer.", ex);
            }
            return false;
        }
    }
}
