/*
 * Lists stores through the API client and returns them as an option table with ID and Name
 * columns, one row per store.
 */
using System.Data;

namespace Quaberia.SAAS.ShipStation.OptionProviders
{
    /// <summary>
    /// Option provider for store list.
    /// </summary>
    public class StoreIdOptionProvider : BaseOptionProvider
    {
        /// <inheritdoc />
        protected override DataTable GetOptions(Client.ApiClient client)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("Name");
            var stores = client.Stores.ListStores();
            foreach (Model.Store store in stores)
            {
                // Row values follow column order: the store id first, then its name.
                dataTable.Rows.Add(store.Id, store.StoreName);
            }

            return dataTable;
        }
    }
}
