// The Scheduling service reference's data types that the mapping helper names.
namespace DorteRen.SchedulingApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class TicketScheduleEntry
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleLocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ReminderTimeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleStatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SpanId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Done { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Acknowledged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? AllowScheduleConflicts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? AddMemberToProject { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectRoleId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ActivityScheduleEntry
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ActivityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Done { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Acknowledged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? AllowScheduleConflicts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class MiscScheduleEntry
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ScheduleDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleLocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ReminderTimeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleStatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SpanId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Done { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Acknowledged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? AllowScheduleConflicts { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ScheduleEntryFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ObjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ScheduleType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? MemberId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleLocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ReminderTimeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ScheduleStatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SpanId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Done { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Acknowledged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

}
