using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Provides access to salutation records in Sage 200, using the <b>code</b> field as the lookup value.
    /// </summary>
    public class SalutationLookupHelper : BaseStringLookupHelper<Salutation>
    {
        public SalutationLookupHelper(Sage200OnlineApiClient client) : base(client)
        {
        }

        protected override string GetResource()
        {
            return "salutations";
        }

        public override string GetLookupValue(Salutation record)
        {
            return record.code;
        }

        protected override void SetLookupValue(Salutation record, string lookupValue)
        {
            record.code = lookupValue;
        }

        protected override ODataParameters GetParameters(string lookupValue)
        {
            return new ODataParameters()
            {
                Filter = string.Format("code eq '{0}'", (lookupValue ?? string.Empty).Replace("'", "''"))
            };
        }
    }
}
