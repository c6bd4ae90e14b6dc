/*
 * Holds the date cut-offs and the mode for exporting records, with attributes for display in a
 * property grid. The constructor sets both dates to today at midnight and the mode to Modified.
 * ToString describes the mode and quotes the date that applies to it.
 */
using System;
using System.ComponentModel;

using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Shiptheory.Objects
{
	/// <summary>
	/// Used to hold the export settings when exporting records from the system
	/// </summary>
	public class ExportSettings
	{
		[Category("Export Settings")]
		[DisplayName("Date Created")]
		[Description("Used when exporting new records.")]
		public DateTime DateTimeCreated
		{
			get;
			set;
		}

		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified
		{
			get;
			set;
		}

		[Category("Export Settings")]
		[DisplayName("Export Modified or All Records")]
		[Description("If new, modified or all records should be exported.")]
		public ExportTypeEnum ExportType
		{
			get;
			set;
		}

		public ExportSettings()
		{
			DateTimeCreated = DateTime.Today;
			DateTimeModified = DateTime.Today;
			ExportType = ExportTypeEnum.Modified;
		}

		/// <summary>
		/// Only the date that matches the mode is shown, so New gives "Exporting new records since"
		/// followed by DateTimeCreated; an enum value outside the three cases yields an empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			switch (this.ExportType)
			{
				case ExportTypeEnum.All:
					result = "Exporting all records";
					break;
				case ExportTypeEnum.Modified:
					result = $"Exporting modified records since {DateTimeModified}";
					break;
				case ExportTypeEnum.New:
					result = $"Exporting new records since {DateTimeCreated}";
					break;
			}
			return result;
		}
	}
}
