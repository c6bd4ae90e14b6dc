using System;

namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Implemented by records that carry a last modified time, so a Modified export can pick out
	/// changed records.
	/// </summary>
	public interface IHasDateTimeUpdated
	{
		/// <summary>
		/// Gets or Sets DateTimeUpdated
		/// </summary>
		DateTime? date_time_updated { get; set; }
	}
}
