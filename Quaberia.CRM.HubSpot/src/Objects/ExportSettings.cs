/*
 * Holds the export mode and its two cut-off dates for editing in a property grid; ToString
 * summarises only the date that the chosen mode uses.
 */
using System;
using System.ComponentModel;
using Quaberia.CRM.HubSpot.UI;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.HubSpot.Objects
{
	[Serializable]
	public class ExportSettings
	{
		[Category("Export Settings")]
		[DisplayName("Date Created")]
		[Description("Used when exporting new records.")]
		public DateTime DateTimeCreated { get; set; }

		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Modified, New or All Records")]
		[Description("If modified, new or all records should be exported.")]
		public ExportTypeEnum ExportType { get; set; }


		/// <summary>
		/// Both cut-offs default to local midnight today and the mode defaults to Modified, so an
		/// untouched instance reads "Modified records (since" followed by today at midnight.
		/// </summary>
		public ExportSettings()
		{
			DateTimeCreated = DateTime.Today;
			DateTimeModified = DateTime.Today;
			ExportType = ExportTypeEnum.Modified;
		}

		public override string ToString()
		{
			string returnValue = String.Empty;

			// An ExportType value outside the three cases leaves the summary as an empty string.
			switch (ExportType)
			{
				case ExportTypeEnum.Modified:
					returnValue = $"Modified records (since {DateTimeModified})";
					break;
				case ExportTypeEnum.New:
					returnValue = $"New records (since {DateTimeCreated})";
					break;
				case ExportTypeEnum.All:
					returnValue = "Exporting all records";
					break;
			}
			return returnValue;
		}
	}

}
