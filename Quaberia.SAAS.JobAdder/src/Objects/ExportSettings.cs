using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.JobAdder.Objects
{
    /// <summary>
    /// The period range of the timesheet export. DateTo is text so that it can be left empty.
    /// </summary>
    [Serializable]
    public class ExportSettings
    {
        [Category("Export Settings"), DisplayName("Timesheets From"),
        Description("Rolling date to get timesheets from.")]
        public DateTime DateFrom { get; set; }

        [Category("Export Settings"), DisplayName("Timesheets To"),
        Description("The last date to get timesheets to; when empty, up to yesterday.")]
        public QuaberiaObject DateTo { get; set; }
    }
}
