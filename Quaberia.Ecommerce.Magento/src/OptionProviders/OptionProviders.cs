using System.Data;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento.OptionProviders
{
	/// <summary>The shop's attribute sets, by name and id.</summary>
	public class ProductAttributeSetOptionProvider : IDynamicOptionProvider<Site>
	{
		public DataTable GetOptions(Site connection)
		{
			var output = new DataTable();
			output.Columns.Add("Name");
			output.Columns.Add("ID");
			if (connection.Connect(Quaberia.Core.Connections.PersistentConnectionService.Instance, new Quaberia.Core.Log.LogService()))
			{
				foreach (var set in ProductAttributeSet.List(connection.Url, connection.KeepAlive, connection.HttpAuthUser, connection.HttpAuthPassword, connection.SessionId))
					output.Rows.Add(set.name, set.set_id);
			}
			return output;
		}
	}

	/// <summary>The shop's customer groups, by code and id.</summary>
	public class CustomerGroupOptionProvider : IDynamicOptionProvider<Site>
	{
		public DataTable GetOptions(Site connection)
		{
			var output = new DataTable();
			output.Columns.Add("Code");
			output.Columns.Add("ID");
			if (connection.Connect(Quaberia.Core.Connections.PersistentConnectionService.Instance, new Quaberia.Core.Log.LogService()))
			{
				foreach (var group in CustomerGroup.List(connection.Url, connection.KeepAlive, connection.HttpAuthUser, connection.HttpAuthPassword, connection.SessionId))
					output.Rows.Add(group.customer_group_code, group.customer_group_id);
			}
			return output;
		}
	}
}
