/*
 * Builds option lists for task settings by running a fixed SQL query against the Sage 200 company
 * database. Each subclass supplies only its two-column query, and GetOptions runs it over the
 * connection's DbConnection.
 */
using System.Data;
using WeltaFen.Sage200V12.Helpers;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace WeltaFen.Sage200V12.OptionProviders
{
	public abstract class BaseOptionProvider : IDynamicOptionProvider<Sage200Company>
	{
		public abstract string Query { get; }

		public DataTable GetOptions(Sage200Company connection)
		{
			// The using block disposes the connection object that the company holds in its
			// _dbConnection field.
			using (var dbConnection = connection.DbConnection)
			{
				return DatabaseHelper.GetDataTable(dbConnection, Query);
			}
		}
	}

	public class AdditionalChargeOptionProvider : BaseOptionProvider
	{
		public override string Query => "SELECT Code, Name FROM SOPAdditionalCharge";
	}

	public class WarehouseOptionProvider : BaseOptionProvider
	{
		public override string Query => "SELECT Name, Description FROM Warehouse";
	}

	public class ProductGroupOptionProvider : BaseOptionProvider
	{
		public override string Query => "SELECT Code, Description FROM ProductGroup";
	}

	public class PriceBandOptionProvider : BaseOptionProvider
	{
		public override string Query => "SELECT Name, Description FROM PriceBand";
	}
}
