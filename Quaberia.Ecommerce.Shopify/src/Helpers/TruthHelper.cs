/*
 * Keeps the truth store's mapping from an internal id to an external id in step with the latest
 * result, keyed by the object's full type name and the workflow id. A non-empty external id
 * updates a changed record or inserts a new one. An empty one deletes any record held for the
 * internal id.
 */
using System.Linq;
using Quaberia.Core;

namespace Quaberia.Ecommerce.Shopify.Helpers
{
    public static class TruthHelper
    {
        public static void HandleTruth(string workflowId, object obj, string internalId, string externalId, bool uniqueInternalId = true)
        {
            var objectType = obj.GetType().FullName;

            if (!string.IsNullOrEmpty(externalId))
            {
                // Only add to truth if there is meaningful data
                var truthRecord = uniqueInternalId
                    ? RunTime.Truth.GetTruthRecords(workflowId, internalId, null, objectType, null, null, workflowId)?
                        .FirstOrDefault()
                    : RunTime.Truth.GetTruthRecords(workflowId, internalId, externalId, objectType, null, null,
                            workflowId)?
                        .FirstOrDefault();

                // With uniqueInternalId set, the lookup matches on internal id alone, so an
                // existing record gets its external id replaced. Otherwise it matches the internal
                // and external pair, so a new external id finds nothing and is inserted as another
                // record.
                if (truthRecord != null)
                {
                    // A write happens only when the external id has actually changed.
                    if (truthRecord.ExternalId != externalId)
                    {
                        truthRecord.ExternalId = externalId;
                        RunTime.Truth.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null);
                    }
                }
                else
                {
                    RunTime.Truth.InsertRecord(objectType, internalId, externalId, string.Empty, workflowId, uniqueInternalId);
                }
            }
            else if (RunTime.Truth.RecordExistsWithInternalId(objectType, internalId, workflowId))
            {
                RunTime.Truth.DeleteWithInternalId(obj, internalId, workflowId);
            }
        }
    }
}
