using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// This is the activity DTO for use with REST API calls.
	/// </summary>
	[RestApiResource("/sales/activities")]
	[PluralName("Activities")]
	public class Activity : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
	{
		/// <summary>
		/// Subject or name of the activity
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Type of the activity
		/// </summary>
		public ActivityTypeReference type { get; set; }
		// What company is the activity for?
		public CompanyReference company { get; set; }
		// Which contact was involved
		public ContactReference contact { get; set; }
		// Extension, prefixed with area code, to call in order to schedule the activity.
		public string phoneNumber { get; set; }
		// Email address to use for the activity.
		public string email { get; set; }
		// Status of the activity
		public ActivityStatusReference status { get; set; }
		/// <summary>
		/// Opportunity to which this activity is tied.
		/// </summary>
		public OpportunityReference opportunity { get; set; }
		/// <summary>
		/// Ticket to which this activity is tied.
		/// </summary>
		public TicketReference ticket { get; set; }
		/// <summary>
		/// Agreement to which this activity is tied.
		/// </summary>
		public AgreementReference agreement { get; set; }
		/// <summary>
		/// Campaign to which this activity is tied.
		/// </summary>
		public CampaignReference campaign { get; set; }
		/// <summary>
		/// Notes or description of the activity.
		/// </summary>
		public string notes { get; set; }
		/// <summary>
		/// Date and time at which the activity starts.
		/// </summary>
		public DateTime? dateStart { get; set; }
		/// <summary>
		/// Date and time at which the activity is set to end.
		/// </summary>
		public DateTime? dateEnd { get; set; }
		// Member assigning the activity.
		public MemberReference assignedBy { get; set; }
		// Member to whom the activity is to be assigned.
		public MemberReference assignTo { get; set; }
		// Whether the activity is to be scheduled.
		public ScheduleStatusReference scheduleStatus { get; set; }
		// Whether VelriRen Cloud will remind you of the activity and with how much delay.
		public ReminderReference reminder { get; set; }
		// Where is the activity to take place.
		public ServiceLocationReference where { get; set; }
		// Whether notifications will be sent.
		public bool? notifyFlag { get; set; }
		// Customized GUID to sync with mobile devices.
		public Guid? mobileGuid { get; set; }
		/// <summary>
		/// Currency of the activity.
		/// </summary>
		public CurrencyReference currency { get; set; }
		/// <summary>
		/// In XML each list entry is written as a customField element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("customField")]
		public List<CustomFieldValue> customFields { get; set; }
		/// <summary>
		/// Public parameterless constructor needed by serializers.
		/// </summary>
		public Activity() { }
	}
}
