/*
 * Holds the user-editable choice of which records an export picks up (new since a created date,
 * modified since a modified date, or all) and renders that choice as a one-line summary string.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Objects
{
	[Serializable]
	public class ExportSettings
	{
		[Category( "Export Settings" )]
		[DisplayName( "Date Created" )]
		[Description( "Used when exporting new records." )]
		public DateTime DateTimeCreated { get; set; }

		[Category( "Export Settings" )]
		[DisplayName( "Date Modified" )]
		[Description( "Used when exporting modified records." )]
		public DateTime DateTimeModified { get; set; }

		[Category( "Export Settings" )]
		[DisplayName( "Export Modified, New or All Records" )]
		[Description( "If modified, new or all records should be exported." )]
		public ExportTypeEnum ExportType { get; set; }

		/// <summary>
		/// Both dates start at midnight today in local time, and Modified is the default mode.
		/// </summary>
		public ExportSettings()
		{
			DateTimeCreated = DateTime.Today;
			DateTimeModified = DateTime.Today;
			ExportType = ExportTypeEnum.Modified;
		}

		public override string ToString()
		{
			// An ExportType value outside the three cases below leaves this empty string as the
			// result.
			var value = string.Empty;

			switch ( ExportType )
			{
				case ExportTypeEnum.All:
					value = "Exporting all records";
					break;

				case ExportTypeEnum.Modified:
					// DateTime.MinValue is treated as no date, so the summary prompts for a date
					// instead of showing one.
					value = DateTimeModified != DateTime.MinValue ? string.Format( "Modified records (updated since {0})", DateTimeModified ) : "Please enter a valid Date Modified value";
					break;

				case ExportTypeEnum.New:
					value = DateTimeCreated != DateTime.MinValue ? string.Format( "New records (created since {0})", DateTimeCreated ) : "Please enter a valid Date Created value";
					break;
			}

			return value;
		}
    }
}
