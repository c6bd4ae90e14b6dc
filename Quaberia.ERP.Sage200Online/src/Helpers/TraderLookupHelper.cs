using System;
using System.Linq;

using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to trader records in Sage 200, using the trader <b>Reference</b> field as the 
    /// lookup value.
    /// </summary>
    /// <typeparam name="TTrader">The inherited trader type that the lookup helper will return.</typeparam>
    public abstract class TraderLookupHelper<TTrader, TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite> : BaseStringLookupHelper<TTrader>
        where TTrader : BaseTrader<TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite>, new()
        where TContact : BaseContact<TEmail, TTelephone, TMobile, TFax, TWebsite>
        where TAddress : BaseAddress
        where TEmail : BaseTraderContactValue, ITraderEmail
        where TTelephone : BaseTraderContactValue, ITraderContactNumber
        where TMobile : BaseTraderContactValue, ITraderContactNumber
        where TFax : BaseTraderContactValue, ITraderContactNumber
        where TWebsite : BaseTraderContactValue, ITraderWebsite
    {
        /// <summary>
        /// Endpoint name supplied by the caller, so one helper class serves both customer and
        /// supplier resources; it is fixed for the life of the instance.
        /// </summary>
        private string _resource;

        public TraderLookupHelper(Sage200OnlineApiClient client, string resource) : base(client)
        {
            _resource = resource;
        }

        /// <summary>
        /// Gets name of REST service for calling the Sage 200 Online API end point.
        /// </summary>
        protected override string GetResource()
        {
            return _resource;
        }

        /// <summary>
        /// Gets the trader lookup value, which is represented by the <b>reference</b> field.
        /// </summary>
        /// <param name="record">The trader record.</param>
        /// <returns>The trader reference</returns>
        public override string GetLookupValue(TTrader record)
        {
            return record.reference;
        }

        /// <summary>
        /// Sets the lookup value on the trader record, which is represented by the 
        /// <b>reference</b  > field.
        /// </summary>
        /// <param name="record">The trader record.</param>
        /// <param name="lookupValue">The trader reference.</param>
        protected override void SetLookupValue(TTrader record, string lookupValue)
        {
            record.reference = lookupValue;
        }

        /// <summary>
        /// Gets the record Id from the specified trader reference.
        /// </summary>
        /// <param name="reference">Trader reference.</param>
        /// <param name="failOnNoMatch">Specifies whether an exception should be thrown if the 
        /// reference does not exist (not a match), or to return a <c>null</c>. The default is a 
        /// <c>true</c> value, which throws an exception.</param>
        /// <returns>Returns the trader id if a match is found, else a 
        /// <c>null</c> result. If an exception is thrown the function will not return a result.
        /// </returns>
        public int? GetIdFromReference(string reference, bool failOnNoMatch = true)
        {
            // Thin wrapper over the base lookup; the returned id is null only when failOnNoMatch
            // is false and nothing matched.
            return GetId(reference, failOnNoMatch);
        }

        /// <summary>
        /// Gets the call parameters using the lookup value.
        /// </summary>
        /// <param name="lookupValue">The lookup value.</param>
        /// <returns>The OData parameters.</returns>
        protected override ODataParameters GetParameters(string lookupValue)
        {
            // Single quotes are doubled because the reference is embedded in an OData string
            // literal; for example O'Neil becomes 'O''Neil'. A null reference becomes an empty
            // literal, so the lookup finds only traders with an empty reference rather than
            // throwing.
            return new ODataParameters()
            {
                Filter = string.Format("reference eq '{0}'", (lookupValue ?? string.Empty).Replace("'", "''"))
            };
        }
    }
}
