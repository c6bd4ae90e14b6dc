namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// Activity status reached at this REST path; fields match its JSON names.
	/// </summary>
	[RestApiResource("/sales/activities/statuses")]
	public class ActivityStatus : BaseVelriRenRestObject
	{
		/// <summary>
		/// Subject or name of the activity status.
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Whether this is the default status for new activities; When you create a new activity in VelriRen Cloud, the status is automatically set to another status.
		/// </summary>
		public bool? defaultFlag { get; set; }
		/// <summary>
		/// Whether this status is inactive.
		/// </summary>
		public bool? inactiveFlag { get; set; }
		// Whether to create a followup activity.
		public bool? spawnFollowupFlag { get; set; }
		// Whether this status is considered “closed” for the purposes of reporting.
		public bool? closedFlag { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization.
		/// </summary>
		public ActivityStatus() { }
	}
}
