/*
 * Base for option lists. Each subclass supplies a fixed SQL query, and GetOptions runs it against
 * the company database through the connection's DbConnection and returns the rows as a DataTable.
 */
using System.Data;
using System.Data.Common;
using WeltaFen.Sage200V8.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core;

namespace WeltaFen.Sage200V8.OptionProviders
{
    public abstract class BaseOptionProvider : IDynamicOptionProvider<Sage200Company>
    {
        public abstract string Query { get; }

        public DataTable GetOptions(Sage200Company connection)
        {
            DataTable dataTable;
            // The using disposes the connection object that Sage200Company still holds. The next
            // DbConnection read finds it Closed and reopens it.
            using (DbConnection dbConnection = connection.DbConnection)
            {
                dataTable = Quaberia.Core.Helpers.DatabaseHelper.GetDataTable(dbConnection, Query);
            }
            return dataTable;
        }
    }
}
