/*
 * Export settings that choose between every record and only records modified after a cutoff.
 * ToString describes the chosen mode, and SetDates only ever moves the cutoff forward.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	public class ModifiedAllExportSettings : BaseExportSettings
	{
		public enum ModifiedAllEnum
		{
			Modified,
			All,
		}

		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Modified or All Records")]
		[Description("If modified or all records should be exported.")]
		public ModifiedAllEnum ExportType { get; set; }

		public ModifiedAllExportSettings()
		{
			// Defaults to records modified in the last hour, measured in local time.
			DateTimeModified = DateTime.Now.AddHours(-1);
			ExportType = ModifiedAllEnum.Modified;
		}

		public override string ToString()
		{
			var item = string.Empty;
			switch (ExportType)
			{
				case ModifiedAllEnum.All:
					item = "All records";
					break;
				case ModifiedAllEnum.Modified:
					item = $"Records modified since {DateTimeModified}";
					break;
			}
			return item;
		}

		public override void SetDates(DateTime dateModified, DateTime dateCreated)
		{
			// Older dates are ignored, so a cutoff of 10:00 given 09:30 stays at 10:00.
			if (dateModified > DateTimeModified)
			{
				DateTimeModified = dateModified;
			}
		}
	}
}
