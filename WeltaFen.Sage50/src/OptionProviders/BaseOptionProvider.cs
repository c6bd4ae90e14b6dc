using System.Data;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Sage.Sage50.Objects;

namespace WeltaFen.Sage50.OptionProviders
{
    /// <summary>
    /// Base class for lookup lists: opens the company as the tasks do, runs Query on its ODBC connection
    /// and returns the rows.
    /// </summary>
    public abstract class BaseOptionProvider : IDynamicOptionProvider<Sage50Company>
    {
        public abstract string Query { get; }

        public DataTable GetOptions(Sage50Company connection)
        {
            using (var log = new Quaberia.Core.Log.LogService())
            {
                connection.Connect(PersistentConnectionService.Instance, log);
            }
            return DatabaseHelper.GetDataTable(connection.DbConnection, Query);
        }
    }

    /// <summary>
    /// Lookup list of bank accounts: reference and name.
    /// </summary>
    public class BankAccountOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT ACCOUNT_REF, NAME FROM BANK";
    }

    /// <summary>
    /// Lookup list of customer accounts: reference and name.
    /// </summary>
    public class CustomerAccountReferenceOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT ACCOUNT_REF, NAME FROM SALES_LEDGER";
    }

    /// <summary>
    /// Lookup list of nominal codes: reference and name.
    /// </summary>
    public class NominalCodeOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT ACCOUNT_REF, NAME FROM NOMINAL_LEDGER";
    }
}
