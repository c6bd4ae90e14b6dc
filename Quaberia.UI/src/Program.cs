/*
 * Runs the designer as a pluggable UI. It opens a log service and a reporting service, shows the
 * Designer modally with both, and disposes both after the dialog closes.
 */
using System.Windows.Forms;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;

namespace Quaberia.UI
{
    [UI("Quaberia Desginer")]
    public class Program : ICustomUI
    {
        public void Run()
        {
            using (LogService log = new LogService())
            {
                using (ReportingService reportingService = new ReportingService())
                {
                    Designer designer = new Designer(log, reportingService);
                    designer.ShowDialog();
                }
            }
        }
    }
}
