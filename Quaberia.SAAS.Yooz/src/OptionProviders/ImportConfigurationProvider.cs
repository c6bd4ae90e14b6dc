using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.OptionProviders;

/// <summary>
/// Lists "[Default]" followed by the import configurations that define a code.
/// </summary>
public class ImportConfigurationProvider : IDynamicOptionProvider<YoozConnection>
{
	public DataTable GetOptions(YoozConnection connection)
	{
		var output = new DataTable();
		output.Columns.Add("Code");
		output.Columns.Add("Name");

		//Programmatically add a row for the default import config
		output.Rows.Add("[Default]", string.Empty);

		//Create an instance of the api client
		var apiClient = new YoozApiClient(connection);

		//List the import configs
		var importConfigs = apiClient.Imports.ListImportConfigurations();

		foreach (var importConfig in importConfigs)
		{
			//We ignore any ICS that don't include YzReferentialDataCommons.YzCode
			//and YzReferentialDataCommons.YzName
			if (!string.IsNullOrEmpty(importConfig.Data?.DataBlocks?.YzReferentialDataCommons?.YzCode?.Value))
			{
				output.Rows.Add(
					importConfig.Data.DataBlocks.YzReferentialDataCommons.YzCode.Value,
					importConfig.Data.DataBlocks.YzReferentialDataCommons.YzName?.Value
				);
			}
		}


		return output;
	}
}
