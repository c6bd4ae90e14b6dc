/*
 * Plain data classes for calendar schedule entries: one tied to a ticket, one tied to an activity,
 * one free-standing with a text description, and a flat find-result row. They hold values only,
 * with no methods or checks. Every member except Id may be null, and nothing here keeps related
 * fields consistent with one another. The find-result row has no kind-specific key; it carries an
 * ObjectId alongside a ScheduleType name and id.
 */
using System;

namespace DorteRen
{
    /// <summary>
    /// Links a member to a ticket through TicketId. Only this kind carries AddMemberToProject and
    /// ProjectRoleId.
    /// </summary>
    public class TicketScheduleEntry 
    {
        public int Id { get; set; }
        public int? TicketId { get; set; }
        public int? MemberId { get; set; }
        public string MemberIdentifier { get; set; }
        public int? ScheduleLocationId { get; set; }
        /// <summary>
        /// DateStart and DateEnd are separate nullable values, and nothing here requires the end to
        /// come after the start.
        /// </summary>
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public int? ReminderTimeId { get; set; }
        public int? ScheduleStatusId { get; set; }
        public int? ScheduleTypeId { get; set; }
        public int? SpanId { get; set; }
        public bool? Done { get; set; }
        public bool? Acknowledged { get; set; }
        public bool? AllowScheduleConflicts { get; set; }
        public bool? AddMemberToProject { get; set; }
        public int? ProjectRoleId { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? ClosedDate { get; set; }
    }


    /// <summary>
    /// Unlike the ticket and miscellaneous entries, this kind has no start, end, reminder, status,
    /// type or span fields.
    /// </summary>
    public class ActivityScheduleEntry
    {
        public int Id { get; set; }
        public int? ActivityId { get; set; }
        public int? MemberId { get; set; }
        public string MemberIdentifier { get; set; }
        public int? LocationId { get; set; }
        public bool? Done { get; set; }
        public bool? Acknowledged { get; set; }
        public bool? AllowScheduleConflicts { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
    }

    public class MiscScheduleEntry
    {
        public int Id { get; set; }
        /// <summary>
        /// Free text takes the place of the TicketId or ActivityId that the other entry kinds hold.
        /// </summary>
        public string ScheduleDescription { get; set; }
        public int? MemberId { get; set; }
        public string MemberIdentifier { get; set; }
        public int? ScheduleLocationId { get; set; }
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public int? ReminderTimeId { get; set; }
        public int? ScheduleStatusId { get; set; }
        public int? ScheduleTypeId { get; set; }
        public int? SpanId { get; set; }
        public bool? Done { get; set; }
        public bool? Acknowledged { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? ClosedDate { get; set; }
        public bool? AllowScheduleConflicts { get; set; }
    }

    public class ScheduleEntryFindResult
    {
        public int Id { get; set; }
        /// <summary>
        /// A single generic key stands where the entry classes have TicketId or ActivityId, with
        /// ScheduleType and ScheduleTypeId beside it.
        /// </summary>
        public int? ObjectId { get; set; }
        public string ScheduleType { get; set; }
        public int? ScheduleTypeId { get; set; }
        public int? MemberId { get; set; }
        public int? ScheduleLocationId { get; set; }
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public int? ReminderTimeId { get; set; }
        public int? ScheduleStatusId { get; set; }
        public int? SpanId { get; set; }
        public DateTime? ClosedDate { get; set; }
        public bool? Done { get; set; }
        public bool? Acknowledged{ get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
