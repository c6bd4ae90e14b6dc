// The TimeEntryApiService service reference's data types that the mapping helper names.
namespace DorteRen.TimeEntryApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class TimeEntry
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime DateStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? TimeStart { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? TimeEnd { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String WorkType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String WorkRole { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String InternalNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ResponseMessage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String LastUpdatedUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal HoursBilled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal HoursDeduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ActivityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ChargeCode { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Overnight { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32 TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? AddNotesToDetailDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? AddNotesToInternalAnalysis { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? AddNotesToResolution { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class TimeEntryFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String MemberName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursActual { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursInvoiced { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HourlyRate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String InternalNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String WorkRole { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String WorkType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String BillableOption { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String InvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursBilled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? HoursDeduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

}
