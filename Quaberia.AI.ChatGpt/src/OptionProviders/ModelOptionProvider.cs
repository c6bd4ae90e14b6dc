/*
 * Builds a one-column table of the model IDs that the connection's account can list, sorted by ID,
 * calling the API each time the options are requested.
 */
using System.Data;
using System.Linq;
using Quaberia.AI.ChatGpt.Api;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.AI.ChatGpt.OptionProviders
{
    public class ModelOptionProvider : IDynamicOptionProvider<ChatGptConnection>
    {
        public DataTable GetOptions(ChatGptConnection connection)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ID");

            // A failing API call is not caught here and passes to the caller.
            ChatGptClient client = new ChatGptClient(connection);

            foreach (var model in client.Models.ListModels().Data.OrderBy(m => m.Id))
            {
                dataTable.Rows.Add(new object[] { model.Id });
            }

            return dataTable;
        }
    }
}
