/*
 * Export settings that choose new, modified or all records, with separate cutoffs for creation and
 * modification. ToString describes the chosen mode, and SetDates advances each cutoff on its own.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class NewModifiedAllExportSettings : BaseExportSettings
	{
		public enum NewModifiedAllEnum
		{
			New,
			Modified,
			All
		}

		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified { get; set; }

		[Category("Export Settings")]
		[DisplayName("Date Created")]
		[Description("Used when exporting new records.")]
		public DateTime DateTimeCreated { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export New, Modified or All Records")]
		[Description("If new, modified or all records should be exported.")]
		public NewModifiedAllEnum ExportType { get; set; }

		public NewModifiedAllExportSettings()
		{
			// Both cutoffs start one hour before now in local time, and the default mode is
			// Modified.
			DateTime? defaultDate = DateTime.Now.AddHours(-1);
			DateTimeCreated = DateTimeModified = defaultDate.Value;
			ExportType = NewModifiedAllEnum.Modified;
		}

		public override string ToString()
		{
			var item = string.Empty;
			switch (ExportType)
			{
				case NewModifiedAllEnum.All:
					item = "All records";
					break;
				case NewModifiedAllEnum.Modified:
					item = $"Records modified since {DateTimeModified}";
					break;
				case NewModifiedAllEnum.New:
					item = $"Records created since {DateTimeCreated}";
					break;
			}
			return item;
		}

		/// <summary>
		/// Each date is compared separately, so a newer modified date with an older created date
		/// moves only DateTimeModified. A date equal to the cutoff changes nothing.
		/// </summary>
		public override void SetDates(DateTime dateModified, DateTime dateCreated)
		{
			if (dateModified > DateTimeModified)
			{
				DateTimeModified = dateModified;
			}
			if (dateCreated > DateTimeCreated)
			{
				DateTimeCreated = dateCreated;
			}
		}
	}
}
