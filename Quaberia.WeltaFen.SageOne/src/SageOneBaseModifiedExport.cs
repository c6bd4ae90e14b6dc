/*
 * Exports only records created or updated since ExportFrom, unless ExportAll is set, and moves
 * ExportFrom forward after each successful run. The base export does the paging, while this class
 * adds the date filter to the request parameters. After the run it reads the newest updated_at
 * from the downloaded records.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;

using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;

namespace WeltaFen.SageOne
{
	public abstract class SageOneBaseModifiedExport<T>: SageOneBaseExport<T>
		where T: Api.Objects.BaseSageOneFilterableObject, new()
	{
		#region Export Settings

        #region Export All
        [DisplayName("Export All")]
        [Description("Export all records from Sage Business Cloud Accounting.")]
        [Category("Export Settings")]
        public Boolean ExportAll {get;set;}
        #endregion
        
        #region Export From
        [DisplayName("Export From")]
		[Description("Export new or modified records beyond this date.")]
		[Category("Export Settings")]
		public DateTime ExportFrom {get;set;}
        #endregion
        #endregion

        public SageOneBaseModifiedExport(string resource): base(resource)
		{
			// The default window covers the last day before the task was created.
			ExportFrom = DateTime.Now.AddDays(-1);
		}

		#region Overrides
		protected override NameValueCollection GetParameters()
		{
			var parameters = GetBaseExportParameters();
			// The date is sent in UTC in a fixed invariant-culture format, so the filter does not
			// depend on the machine's locale.
			if(!ExportAll) parameters.Add("updated_or_created_since", ExportFrom.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
			return parameters;
		}

		protected override QuaberiaObject RunSageOneInternal()
		{
			var result = base.RunSageOneInternal();
			if(this.LastResult.Success())
			{
				var all = GetCollection(SageOneCompany);
				// Moves to one second past the newest updated_at so the next run skips the record
				// that set the mark; for example, a newest time of 10:15:30 gives 10:15:31 local.
				// ExportFrom stays unchanged when no record has updated_at, including when nothing
				// was downloaded, and it still advances when ExportAll is on.
				if(all.Max(i => i.updated_at) != null) ExportFrom = all.Max(i => i.updated_at).Value.ToLocalTime().AddSeconds(1);
			}

			return result;
		}
		#endregion
	}
}
