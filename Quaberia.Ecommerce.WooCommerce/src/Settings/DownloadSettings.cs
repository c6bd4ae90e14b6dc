/*
 * Holds the export filter: whether to take all, new or modified records, and the cutoff date for
 * each case, with ComponentModel attributes describing each property for display; ToString
 * summarises the current choice.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.WooCommerce.Settings
{
	public class DownloadSettings
	{
		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateModified { get; set; }

		[Category("Export Settings")]
		[DisplayName("Date Created")]
		[Description("Used when exporting new records.")]
		public DateTime DateCreated { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Modified, New or All Records")]
		[Description("If modified, new or all records should be exported.")]
		public Core.Objects.ExportTypeEnum ExportType { get; set; }

		public DownloadSettings()
		{
			// Both cutoffs default to local time at construction.
			this.DateModified = DateTime.Now;
			this.DateCreated = DateTime.Now;
			this.ExportType = Core.Objects.ExportTypeEnum.Modified;
		}

		public override string ToString()
		{
			string description = string.Empty;
			// Only the date that belongs to the chosen mode is shown, formatted with the current
			// culture; an enum value not listed here yields an empty string.
			switch (ExportType)
			{
				case Core.Objects.ExportTypeEnum.All:
					description = "Exporting all records";
					break;
				case Core.Objects.ExportTypeEnum.Modified:
					description = string.Format("Modified records since {0}", this.DateModified);
					break;
				case Core.Objects.ExportTypeEnum.New:
					description = string.Format("New records created since {0}", this.DateCreated);
					break;
			}
			return description;
		}
	}
}
