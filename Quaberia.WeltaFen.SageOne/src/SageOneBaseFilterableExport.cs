/*
 * Adds an optional search filter to the modified-since export: the Search value, when set, joins
 * the date and paging parameters that the base export sends with every page request.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;

using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace WeltaFen.SageOne
{
	public abstract class SageOneBaseFilterableExport<T>: SageOneBaseModifiedExport<T> 
		where T: Api.Objects.BaseSageOneFilterableObject, new()
	{
		#region Sage Business Cloud Accounting Settings

		#region Search
		[DisplayName("Search")]
		[Description("Use the search to filter your exports.")]
		[Category("Sage Business Cloud Accounting Settings")]
		public QuaberiaObject Search {get;set;}
		#endregion
		#endregion

		public SageOneBaseFilterableExport(string resource): base(resource)
		{
			// Empty text value by default, so no search parameter is sent unless one is set.
			this.Search = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		#region Overrides
		protected override NameValueCollection GetParameters()
		{
			// This returns the base export parameters plus updated_or_created_since unless Export
			// All is on, so a search narrows the date-filtered results rather than replacing them.
			var parameters = base.GetParameters();
			if(Search.HasValue) parameters.Add("search", (String)Search);

			return parameters;
		}
		#endregion
	}
}
