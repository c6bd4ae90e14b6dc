using System.Data;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.SaaS.SugarCRM.Sugar;

namespace Quaberia.SaaS.SugarCRM.OptionProviders
{
	/// <summary>
	/// Fills the module picker with the modules the signed-in user can reach, so it needs a working
	/// connection.
	/// </summary>
	public class ModuleNameOptionProvider : IDynamicOptionProvider<SugarCRMConnection>
	{
		public DataTable GetOptions(SugarCRMConnection connection)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("ID");

			using (var log = new Quaberia.Core.Log.LogService())
			{
				if (connection.Connect(PersistentConnectionService.Instance, log))
				{
					module_list modules = connection.GetSugarSoapPortTypeClient().get_available_modules(connection.SessionId, "default");
					foreach (module_list_entry module in modules.modules)
					{
						dataTable.Rows.Add(new object[] { module.module_key });
					}
				}
			}

			return dataTable;
		}
	}
}
