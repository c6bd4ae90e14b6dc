// The ActivityApiService service reference's data types, which its contract and the mapping helper name.
namespace DorteRen.ActivityApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class Activity
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Subject { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ActivityDuration TimeRange { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ReminderMinutes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Campaign { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AssignTo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ContactInformation Contact { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ActivityDuration
    {
        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactInformation
    {
        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastName { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ActivityFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactFirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactLastName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EmailAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ActivityStatusDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ActivityTypeDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Subject { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Resources { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AssignToResource { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? StartTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EndTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OpportunityName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Agreement { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Campaign { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ClosedFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [CollectionDataContract(Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : List<string>
    {
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApiCredentials
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorLoginId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorPassword { get; set; }
    }
}
