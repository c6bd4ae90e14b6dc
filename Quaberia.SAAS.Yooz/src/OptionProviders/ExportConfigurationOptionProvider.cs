using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.OptionProviders;

/// <summary>
/// The editor list always starts with "[Any]", which ExportFiles treats as no filter.
/// </summary>
public class ExportConfigurationOptionProvider : IDynamicOptionProvider<YoozConnection>
{
	public DataTable GetOptions(YoozConnection connection)
	{
		var output = new DataTable();
		output.Columns.Add("Code");

		//Programmatically insert the [Any] option
		output.Rows.Add("[Any]");

		//Create an api client
		var apiClient = new YoozApiClient(connection);

		//List the export configurations
		foreach (var exportConfig in apiClient.Exports.ListExportConfigurations())
		{
			output.Rows.Add(exportConfig.Code);
		}

		return output;
	}
}
