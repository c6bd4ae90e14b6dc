using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.JobAdder.Objects
{
    /// <summary>
    /// A timesheet of a placement for one period, with its entries. The export embeds the
    /// placement.
    /// </summary>
    public class Timesheet
    {
        [JsonProperty("timesheetId")]
        public int TimesheetId { get; set; }

        [JsonProperty("period")]
        public DateTime Period { get; set; }

        [JsonProperty("approved")]
        public bool Approved { get; set; }

        [JsonProperty("entries")]
        public List<TimesheetEntry> Entries { get; set; } = new List<TimesheetEntry>();

        public Placement Placement { get; set; }
    }

    public class TimesheetEntry
    {
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        [JsonProperty("units")]
        public decimal Units { get; set; }
    }
}
