/*
 * Record-level access to truth records, filtered by id, internal and external id, type name,
 * composite key, purge flag and workflow id.
 */
namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;
    using Quaberia.Core.Objects;

    public interface ITruthConnection
    {
        /// <summary>
        /// Takes the record by ref, so an implementation can write values back into the caller's
        /// variable.
        /// </summary>
        bool InsertTruth(ref TruthRecord truthInsert);
        bool UpdateTruthRecord(ref TruthRecord truthUpdate, string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null);
        bool DeleteTruthRecord(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null);
        List<TruthRecord> GetTruthRecords(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId);
        TruthRecord GetTruthRecord(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId);
        bool TruthRecordExists(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId);
        /// <summary>
        /// Filters by a list of name, value and match conditions instead of the fixed column
        /// arguments.
        /// </summary>
        List<TruthRecord> GetTruthRecords(List<TruthNameValueMatch> searches);
    }
}
