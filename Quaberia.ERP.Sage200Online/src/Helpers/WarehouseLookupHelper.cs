using System;

using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to warehouse records in Sage 200, using the warehouse <b>Name</b> field as the 
    /// lookup value.
    /// </summary>
    public class WarehouseLookupHelper : BaseStringLookupHelper<Warehouse>
    {
        public WarehouseLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        /// <summary>
        /// Gets name of REST service for calling the Sage 200 Online API end point.
        /// </summary>
        protected override string GetResource()
        {
            return "warehouses";
        }

        /// <summary>
        /// Gets the warehouse lookup value, which is represented by the <b>name</b> field.
        /// </summary>
        /// <param name="record">The warehouse record.</param>
        /// <returns>The warehouse name</returns>
        public override string GetLookupValue(Warehouse record)
        {
            // Name is the lookup key, so two warehouses with the same name cannot be told apart by
            // this helper.
            return record.name;
        }

        /// <summary>
        /// Sets the lookup value on the warehouse record, which is represented by the 
        /// <b>name</b > field.
        /// </summary>
        /// <param name="record">The warehouse record.</param>
        /// <param name="lookupValue">The warehouse name.</param>
        protected override void SetLookupValue(Warehouse record, string lookupValue)
        {
            record.name = lookupValue;
        }

        /// <summary>
        /// Gets the call parameters using the lookup value.
        /// </summary>
        /// <param name="lookupValue">The lookup value.</param>
        /// <returns>The OData parameters.</returns>
        protected override ODataParameters GetParameters(string lookupValue)
        {
            // Warehouses are matched on name, not id. The name is quote-escaped, and a null name
            // searches for an empty name.
            return new ODataParameters()
            {
                Filter = string.Format("name eq '{0}'", (lookupValue ?? string.Empty).Replace("'", "''"))
            };
        }
    }
}
