using Quaberia.Core.Interfaces;
using System.Data;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.OptionProviders;

/// <summary>
/// The first row is "[Global]" with an empty ID, the sentinel the tasks read as no organisation.
/// </summary>
public class OrganisationOptionProvider : IDynamicOptionProvider<YoozConnection>
{
	public DataTable GetOptions(YoozConnection connection)
	{
		var output = new DataTable();
		output.Columns.Add("Code");
		output.Columns.Add("ID");

		//Programmatically insert data representing the [Global] option
		output.Rows.Add("[Global]", string.Empty);

		//Create an api client
		var apiClient = new YoozApiClient(connection);

		//List the organisational units for the connection
		foreach(var org in apiClient.OrganisationalUnits.ListOrganisationalUnits().OrgUnits)
		{
			output.Rows.Add(org.Code, org.OrganizationalUnitId);
		}

		return output;
	}
}
