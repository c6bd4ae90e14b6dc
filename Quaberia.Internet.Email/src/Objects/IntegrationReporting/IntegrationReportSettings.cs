/*
 * Holds the report name and the success and fail input lists, and ToString summarizes how many of
 * each are configured.
 */
using System.Collections.Generic;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class IntegrationReportSettings
	{
		public string ReportName { get; set; }
		public List<InputFile> SuccessFiles { get; set; }
		public List<InputFile> FailFiles { get; set; }

		public IntegrationReportSettings()
		{
			ReportName = "Quaberia Integration Report";
			SuccessFiles = new List<InputFile>();
			FailFiles = new List<InputFile>();
		}

		/// <summary>
		/// Two success files and one fail file give text like "2 Success Files, 1 Fail File"; when
		/// both lists are empty, the result is "Not configured".
		/// </summary>
		public override string ToString()
		{
			string summary = null;

			if (SuccessFiles.Count > 0)
			{
				summary = $"{SuccessFiles.Count} Success File{ (SuccessFiles.Count != 1 ? "s" : string.Empty) }";
			}

			if (FailFiles.Count > 0)
			{
				if (summary != null)
				{
					summary += ", ";

				}
				summary += $"{FailFiles.Count} Fail File{ (FailFiles.Count != 1 ? "s" : string.Empty) } ";
			}

			if(summary == null)
			{
				summary = "Not configured";
			}

			return summary;
		}
	}
}
