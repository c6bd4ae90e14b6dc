using System;

using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to the sales posted (transactions) records in Sage 200, using the 
    /// <b>reference, second reference</b>; or <b>urn</b> as the lookup value.
    /// </summary>  
    public class SalesTransactionLookupHelper : BaseLookupHelper<SalesTransaction, TransactionReference>
    {
        public SalesTransactionLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        /// <summary>
        /// Gets name of REST service for calling the Sage 200 Online API end point.
        /// </summary>
        protected override string GetResource()
        {
            return "sales_posted_transactions";
        }

        /// <summary>
        /// Gets the transaction lookup value, which is represented by the <b>reference, second 
        /// reference</b>; or <b>urn</b> fields.
        /// </summary>
        /// <param name="record">The transaction record.</param>
        /// <returns>The transaction reference</returns>
        public override TransactionReference GetLookupValue(SalesTransaction record)
        {
            return new TransactionReference()
            {
                id = record.id,
                urn = record.urn,
                trader_transaction_type = record.trader_transaction_type,
                reference = record.reference,
                second_reference = record.second_reference
            };
        }

        /// <summary>
        /// Sets the lookup value on the transaction record, which is represented by the 
        /// <b>reference, second reference</b>; or <b>urn</b> fields.
        /// </summary>
        /// <param name="record">The transaction record.</param>
        /// <param name="lookupValue">The transaction reference, stored in a 
        /// <c>TransactionReference</c> object.</param>
        protected override void SetLookupValue(SalesTransaction record, TransactionReference lookupValue)
        {
            // Transactions are only looked up, never created from a reference, so this is not
            // supported.
            throw new NotImplementedException();
        }

        protected override ODataParameters GetParameters(TransactionReference lookupValue)
        {            
            string filter;

            // The urn takes priority; when it is set, the type and references are ignored.
            if (lookupValue.urn.HasValue)
            {
                filter = string.Format("urn eq {0}", lookupValue.urn);
            }
            else
            {
                if (lookupValue.trader_transaction_type.HasValue)
                {
                    // The type filter ends with a trailing " and ", so one of the reference
                    // clauses below must always follow it to keep the filter valid.
                    filter = string.Format("trader_transaction_type eq '{0}' and ", lookupValue.trader_transaction_type);
                }
                else
                {
                    filter = string.Empty;
                }

                // Quotes are escaped for the OData literal, for example A'B becomes A''B.
                string reference = (lookupValue.reference ?? string.Empty).Replace("'", "''");
                string secondReference = (lookupValue.second_reference ?? string.Empty).Replace("'", "''");

                // The order of checks matters: both references match on both, second_reference
                // alone matches on it, and otherwise the filter uses reference, even when it is
                // empty.
                if (!string.IsNullOrEmpty(lookupValue.reference) && !string.IsNullOrEmpty(lookupValue.second_reference))
                {
                    filter = filter + "reference eq '" + reference + "' and second_reference eq '" + secondReference + "'";
                }
                else if (!string.IsNullOrEmpty(lookupValue.second_reference))
                {
                    filter = filter + "second_reference eq '" + secondReference + "'";
                }
                else
                {
                    filter = filter + "reference eq '" + reference + "'";
                }
            }
                      
            return new ODataParameters()
            {
                Filter = filter
            };
        }

        protected override TransactionReference GetStringAsTLookupValue(string stringLookupValue)
        {
            throw new NotImplementedException();
        }
    }
}
