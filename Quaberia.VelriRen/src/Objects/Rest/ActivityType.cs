namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// Activity type reached at this REST path; all flags are nullable so absent fields stay
	/// distinct from false.
	/// </summary>
	[RestApiResource("/sales/activities/types")]
	public class ActivityType : BaseVelriRenRestObject
	{
		/// <summary>
		/// Subject or name of the activity type.
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// Points to associate with this type of activity.
		/// </summary>
		public int? points { get; set; }
		/// <summary>
		/// Whether this is the default type for new activities; When you create a new activity in VelriRen Cloud, the type is automatically set to this type.
		/// </summary>
		public bool? defaultFlag { get; set; }
		/// <summary>
		/// Whether this activity type is inactive.
		/// </summary>
		public bool? inactiveFlag { get; set; }
		/// <summary>
		/// Whether the activity includes sending email.
		/// </summary>
		public bool? emailFlag { get; set; }
		/// <summary>
		/// Whether the activity includes attached notes.
		/// </summary>
		public bool? memoFlag { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization.
		/// </summary>
		public ActivityType() { }
	}
}
