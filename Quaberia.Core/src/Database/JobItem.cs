/*
 * Entity-mapped row of the JobItem table that holds one task's run within a job: which task it
 * was, its start and end times, its result, and its in, out and error counts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quaberia.Core.Database
{
    [Table("JobItem")]
    public class JobItem
    {
        [Key]
        public int Id { get; set; }
        public int JobNumber { get; set; }
        public string TaskId { get; set; }
        public string TaskName { get; set; }
        public string TaskType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Result { get; set; }
        public int InCount { get; set; }
        public int OutCount { get; set; }
        public int ErrorCount { get; set; }
    }
}
