/*
 * Task that uploads a master data file. An organisation code other than empty or "[Global]" sends
 * the file to that organisation's import; otherwise it goes to the global import.
 */
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Tasks;

[Task("Import Master Data", "Workflow")]
[HelpLink("yooz/import-master-data.html")]
public class ImportMasterData : BaseYoozFileImportTask
{
	public ImportMasterData() : base()
	{
		Name = "Import Master Data";
	}

	protected override ImportProcessedResponse UploadFile(Stream inputStream, string filename, string organisationCode, string importConfigCode)
	{
		if(!string.IsNullOrEmpty(organisationCode) && organisationCode != "[Global]")
		{
			return ApiClient.Imports.ImportOrganisationalMasterData(organisationCode, inputStream, filename, importConfigCode);
		}

		// Both a null or empty organisation code and "[Global]" lead here.
		return ApiClient.Imports.ImportGlobalisedMasterData(inputStream, filename, importConfigCode);

	}
}
