/*
 * Plain serializable record of a schedule's timing fields, the program and parameters it names,
 * and optional domain account details. It has no behaviour beyond the defaults set in its
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quaberia.Core.Objects
{
    [Serializable]
    public class Schedule
    {
        /// <summary>
        /// Name, ApplicationName, Parameters and Comment start as empty strings. Summary,
        /// DomainUser and DomainPassword are left null, and every DateTime starts at
        /// DateTime.MinValue.
        /// </summary>
        public Schedule()
        {
            NoAccountMessage = "Unable to establish existence of the account specified.";
            Name = String.Empty;
            ApplicationName = String.Empty;
            Parameters = String.Empty;
            Comment = String.Empty;
        }

        public ScheduleOccurence Occurence { get; set; }

        public DateTime LastRun { get; set; }

        public DateTime NextRun { get; set; }

        public DateTime OnceDate { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime OnceTime { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int Minutes { get; set; }

        public string Summary { get; set; }

        public string Name { get; set; }

        public string ApplicationName { get; set; }

        public string Parameters { get; set; }

        public string Comment { get; set; }

        public bool UseDomainAccount { get; set; }

        public string DomainUser { get; set; }

        public string DomainPassword { get; set; }

        public string NoAccountMessage { get; set; }

    }
}
