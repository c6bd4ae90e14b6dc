/*
 * Finds one customer or supplier by account number by filtering a Sage trader collection and
 * taking its first result.
 */
using Sage.Accounting.TradeLedger;
using System;

namespace WeltaFen.Sage200V10.Helpers
{
    internal static class TraderHelper
    {
        /// <summary>
        /// Any collection that is not Customers is filtered on the supplier account column, and the
        /// filter is added to any already on the collection's query.
        /// </summary>
        public static Trader GetTrader(Traders traders, string accountReference)
        {
            var columnName = traders is Sage.Accounting.SalesLedger.Customers ? "CustomerAccountNumber" : "SupplierAccountNumber";

            traders.Query.Filters.Add(new Sage.ObjectStore.Filter(columnName, Sage.Common.Data.FilterOperator.Equals, accountReference));
            traders.Find();
            return traders.First;
        }
        public static Sage.Accounting.SalesLedger.Customer GetCustomer(string accountReference)
        {
            // Each lookup uses a new collection created inside a using block.
            using(var traders = Sage.Accounting.SalesLedger.CustomersFactory.Factory.CreateNew())
            {
                return (Sage.Accounting.SalesLedger.Customer)GetTrader(traders, accountReference);
            }
        }

        public static Sage.Accounting.PurchaseLedger.Supplier GetSupplier(string accountReference)
        {
            using (var traders = Sage.Accounting.PurchaseLedger.SuppliersFactory.Factory.CreateNew())
            {
                return (Sage.Accounting.PurchaseLedger.Supplier)GetTrader(traders, accountReference);
            }
        }
    }
}
