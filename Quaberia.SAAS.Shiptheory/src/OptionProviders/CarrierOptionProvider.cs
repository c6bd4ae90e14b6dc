/*
 * Supplies a one-column table of carrier names for a dynamic option list. The names come from the
 * outgoing delivery services of a new API client built on every call.
 */
using System.Data;

using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Shiptheory.Client;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.OptionProviders
{
	public class CarrierOptionProvider : IDynamicOptionProvider<ShiptheoryConnection>
	{
		public DataTable GetOptions(ShiptheoryConnection connection)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("Name");

			ShiptheoryApiClient client = new ShiptheoryApiClient(connection);

			DeliveryServiceCollection services = client.DeliveryServices.GetOutgoingServices();

			foreach (DeliveryService service in services.DeliveryServices)
			{
				// Adds one row per carrier in reply order; the services under each carrier are not
				// listed.
				dataTable.Rows.Add(service.CarrierName);
			}

			return dataTable;
		}
	}
}
