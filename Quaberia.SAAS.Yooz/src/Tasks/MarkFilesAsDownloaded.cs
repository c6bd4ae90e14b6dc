using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Tasks;

/// <summary>
/// Marks Yooz export files as downloaded, matched by id or by name.
/// </summary>
[Task("Mark Files As Downloaded", "Workflow")]
[HelpLink("yooz/mark-files-as-downloaded.html")]
public class MarkFilesAsDownloaded : BaseYoozImportTask<ExportFile>
{
	private ExportResultList _exportResults;
	private string _workingOrganisationCode;

	[Browsable(false)]
	public QuaberiaObject OrganisationCode { get; set; }

	public MarkFilesAsDownloaded() : base("mark_files_as_downloaded")
	{
		Name = "Mark Files As Downloaded";
		OrganisationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "[Global]");
		PreventReprocessing = true;
	}

	protected override void Initialise()
	{
		_workingOrganisationCode = (string)OrganisationCode;
	}

	/// <summary>
	/// One record per page, because ProcessRecords only marks the first file of each page.
	/// </summary>
	protected override int GetPageSize()
	{
		return 1;
	}

	protected override bool PreValidateRecord(ExportFile record)
	{
		//Download the export results from Yooz, to see what file we should mark
		//as downloaded
		if (_exportResults == null)
		{
			if (!string.IsNullOrEmpty(_workingOrganisationCode) && _workingOrganisationCode != "[Global]")
			{
				_exportResults = ApiClient.Exports.ListExportsForOrganisation(_workingOrganisationCode);
			}
			else
			{
				_exportResults = ApiClient.Exports.ListExports();
			}
		}

		//Find the export result we're asked to mark as downloaded - either 
		//by its id or its name
		ExportResult exportResult;
		string exportFileDescription;

		// Id takes priority over Name; when names repeat, only the first match is used.
		if (record.Id != null)
		{
			exportResult = _exportResults.FirstOrDefault(e => e.GeneratedFileId == record.Id);
			exportFileDescription = $"ID {record.Id}";
		}
		else if (!string.IsNullOrEmpty(record.Name))
		{
			exportResult = _exportResults.FirstOrDefault(e => e.Name == record.Name);
			exportFileDescription = $"Name '{record.Name}'";
		}
		else
		{
			LogError(record, "An Id or Name must be provided for each export file", "PreValidation");
			return false;
		}

		if (exportResult != null)
		{
			//Populate the ExportFile with the name and id
			record.Id = exportResult.GeneratedFileId;
			record.Name = exportResult.Name;
		}
		else
		{
			LogError(record, $"No export file was found with {exportFileDescription} in the '{_workingOrganisationCode}' organisation in Yooz", "PreValidation");
			return false;
		}

		return true;

	}

	protected override void ProcessRecords(List<ExportFile> page)
	{
		var exportFile = page.First();

		//We validated above that the export file had an Id, so we
		//don't need to re-validate it here

		//Just call the API with the id
		ApiClient.Exports.MarkExportFileAsDownloaded(exportFile.Id.Value);
	}

	public override void Upgrade(Version serializedVersion)
	{
		Upgrade(serializedVersion, OrganisationCode);
	}
}
