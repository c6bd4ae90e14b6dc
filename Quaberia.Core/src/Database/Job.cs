/*
 * Entity-mapped row of the Job table that records one workflow run: its start and end times,
 * result, archive path and trigger.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Database
{
    [Table("Job")]
    public class Job
    {
        [Key]
        public int Id { get; set; }
        public string WorkflowId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Result { get; set; }
        public byte? RunType { get; set; }
        [NotMapped]
        public JobTriggerEnum Trigger
        {
            get
            {
                // Only RunType is stored. A null column reads as Unknown, and RunType 2, for
                // example, reads as the enum member whose value is 2.
                if (RunType == null)
                {
                    return JobTriggerEnum.Unknown;
                }
                return (JobTriggerEnum)RunType.Value;
            }
            set => RunType = (byte)value;
        }
        public string ArchivePath { get; set; }
    }
}
