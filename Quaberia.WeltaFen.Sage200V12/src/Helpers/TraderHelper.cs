/*
 * Finds a customer or supplier by account number through one shared filter routine. GetCustomer
 * and GetSupplier each create a fresh collection, filter it and dispose it.
 */
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.TradeLedger;
using Sage.ObjectStore;
using Quaberia.Core.Helpers;
using Sage.Accounting.SystemManager;

namespace WeltaFen.Sage200V12.Helpers
{
    internal static class TraderHelper
    {
        public static Trader GetTrader(Traders traders, string accountReference)
        {
            // Customers are filtered on CustomerAccountNumber; any other Traders collection is
            // filtered on SupplierAccountNumber.
            string accountString = traders is Customers ? "CustomerAccountNumber" : "SupplierAccountNumber";

            // The filter is added to any already present, so reusing a collection narrows it
            // further.
            traders.Query.Filters.Add(new Filter(accountString, Sage.Common.Data.FilterOperator.Equal, accountReference));
            traders.Find();

            return traders.First;
        }

        public static Customer GetCustomer(string accountReference)
        {
            using (var customers = CustomersFactory.Factory.CreateNew())
            {
                return GetTrader(customers, accountReference) as Customer;
            }
        }

        public static Supplier GetSupplier(string accountReference)
        {
            using (var suppliers = SuppliersFactory.Factory.CreateNew())
            {
                return GetTrader(suppliers, accountReference) as Supplier;
            }
        }
    }
}
