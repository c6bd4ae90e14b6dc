using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	/// <summary>
	/// An enumeration of data-types.  Used to describe what sort of comparisons
	/// are doable and what values are legal for a field.
	/// </summary>
	public enum FindConditionsType
	{
		/// <summary>
		/// The lower-case member names appear in type mismatch messages through Name().
		/// </summary>
		Text,
		Boolean,
		Numeric,
		DateTime,
	}
}
