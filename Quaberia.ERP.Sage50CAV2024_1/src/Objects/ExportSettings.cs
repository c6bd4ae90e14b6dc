/*
 * Export options, with ComponentModel attributes that give each setting a category, display name
 * and description for property editors. The options are whether to export all, new or modified
 * records, and the date that new and modified exports compare against. The defaults are Modified,
 * since today at midnight.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
	using System;
	using System.ComponentModel;

    using Core.Objects;

	[Serializable]
	public class ExportSettings
	{
		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified { get; set; }
		[Category("Export Settings")]
		[DisplayName("Export Modified, New or All Records")]
		[Description("If modified, new or all records should be exported.")]
		public ExportTypeEnum ExportType { get; set; }

		public ExportSettings()
		{
			DateTimeModified = DateTime.Today;
			ExportType = ExportTypeEnum.Modified;
		}

		/// <summary>
		/// Summary of the settings. A Modified or New export whose DateTimeModified is
		/// DateTime.MinValue yields a prompt for a valid date, and an ExportType outside the three
		/// cases gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string settings = string.Empty;

			switch (ExportType)
			{
				case ExportTypeEnum.All:
					settings = "All records";
					break;

				case ExportTypeEnum.Modified:
					settings = (DateTimeModified != DateTime.MinValue) ? string.Format("Modified records (since {0} and at least one field has changed)", DateTimeModified) : "Please enter a valid Date Modified value";
					break;

				case ExportTypeEnum.New:
					settings = (DateTimeModified != DateTime.MinValue) ? string.Format("New records (modified since {0} and not in Truth table)", DateTimeModified) : "Please enter a valid Date Modified value";
					break;
			}

			return settings;
		}
    }
}
