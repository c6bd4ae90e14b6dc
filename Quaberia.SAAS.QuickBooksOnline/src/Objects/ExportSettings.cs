/*
 * Holds the export mode and the two cut-off dates. The System.ComponentModel attributes give each
 * property its category, label and description, and ToString summarises the chosen mode in one
 * sentence.
 */
using Intuit.Ipp.Data;
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	[Serializable]
	public class ExportSettings
	{
		#region Public Members

		[Category("Export Settings")]
		[DisplayName("Date Modified")]
		[Description("Used when exporting modified records.")]
		public DateTime DateTimeModified { get; set; }

		[Category("Export Settings")]
		[DisplayName("Date Created")]
		[Description("Used when exporting new records.")]
		public DateTime DateTimeCreated { get; set; }

		[Category("Export Settings")]
		[DisplayName("Export Modified, New or All Records")]
		[Description("If modified, new or all records should be exported.")]
		public ExportTypeEnum ExportType { get; set; }

		#endregion

		#region Constructors
		
		public ExportSettings()
		{
			// Both dates default to the local current time and the mode to Modified, so a fresh
			// instance describes itself as exporting modified records since now.
			this.DateTimeModified = DateTime.Now;
			this.DateTimeCreated = DateTime.Now;
			this.ExportType = ExportTypeEnum.Modified;
		}

		#endregion

		#region Public Members

		public override string ToString()
		{
			string result = string.Empty;

			// An ExportType outside the three cases returns an empty string; the dates are
			// formatted with the current culture's default DateTime format.
			switch (this.ExportType)
			{
				case ExportTypeEnum.All:
				{
					result = "Exporting all records";
					break;
				}
				case ExportTypeEnum.Modified:
				{
					result = string.Format("Exporting modified records since {0}", this.DateTimeModified);
					break;
				}
				case ExportTypeEnum.New:
				{
					result = string.Format("Exporting new records since {0}", this.DateTimeCreated);
					break;
				}
			}

			return result;
		}

		#endregion
	}
}
