/*
 * Supplies lookup rows by running a fixed SELECT against the chosen company's database. Each
 * provider only names its query, and the shared base class gets the connection and returns the
 * rows as a DataTable.
 */
using System.Data.Common;
using System.Data;
using Quaberia.Core.Helpers;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V10.OptionProviders
{
	public class AdditionalChargeOptionProvider : BaseOptionProvider
	{
		public override string Query
		{
			get
			{
				return "SELECT Code, Name FROM SOPAdditionalCharge";
			}
		}
	}

	public abstract class BaseOptionProvider : Quaberia.Core.Interfaces.IDynamicOptionProvider<Sage200Company>
	{
		public abstract string Query { get; }

		/// <summary>
		/// Disposing here closes the connection cached on the company object. The DbConnection
		/// getter later finds it Closed, sets the connection string again and reopens it.
		/// </summary>
		public DataTable GetOptions(Sage200Company connection)
		{
			using (DbConnection connection2 = connection.DbConnection)
			{
				return DatabaseHelper.GetDataTable(connection2, Query);
			}
		}
	}

	public class PriceBandOptionProvider : BaseOptionProvider
	{
		public override string Query
		{
			get
			{
				return "SELECT Name, Description FROM PriceBand";
			}
		}
	}

	public class ProductGroupOptionProvider : BaseOptionProvider
	{
		public override string Query
		{
			get
			{
				return "SELECT Code, Description FROM ProductGroup";
			}
		}
	}

	public class WarehouseOptionProvider : BaseOptionProvider
	{
		public override string Query
		{
			get
			{
				return "SELECT Name, Description FROM Warehouse";
			}
		}
	}
}
