/*
 * Import base for record types that carry a generic API response. Every record, whatever Exists
 * returns, is sent by PATCH to its Resource path, and the response is stored on the record, which
 * becomes its success-file entry.
 */
using Quaberia.Ecommerce.B2BWave.APIClient;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave
{
    public abstract class B2BWaveBaseImportGenericAPIResponseObject<T> : B2BWaveBaseImportTask<T> where T : class, IB2BWaveGenericResponseObject, IB2BWaveImportObject
    {
        public B2BWaveBaseImportGenericAPIResponseObject(string endpoint) : base(endpoint)
        {
        }

        protected override T Process(T record, bool exists)
        {
            B2BWaveGenericAPIResponse response = Client.Patch<T, B2BWaveGenericAPIResponse>(Resource(record), record);
            record.response = response;

            return record;
        }
    }
}
