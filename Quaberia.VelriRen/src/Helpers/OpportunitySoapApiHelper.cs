/*
 * Creates, updates and finds opportunities through the SOAP opportunity API, on the same
 * searchable helper base as contacts. Saving takes two stages. The opportunity header goes out
 * first, then each line item is posted separately under the id the header came back with. The
 * server's copies of the items are gathered onto the returned detail. Records are named in
 * messages by opportunity name when one exists.
 */
using System.Collections.Generic;

using DorteRen;

using Quaberia.VelriRen.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.VelriRen.Helpers
{
    public class OpportunitySoapApiHelper : SearchableSoapApiHelper<OpportunityApi, OpportunityDetail, OpportunityFindResult> {
        public OpportunitySoapApiHelper(VelriRenIntegratorSDKConnection connection, ILog log, ITruth truth) : base(connection, log, truth, "opportunity") {}

        /// <summary>
        /// Asks the find call for the listed columns only; the results are returned unchanged.
        /// </summary>
        public override List<OpportunityFindResult> GetMatches(OpportunityApi velriRenAPI, string query) {
            var queryColumns = new List<string> {
                                                        "Id",
                                                        "OpportunityName",
                                                        "CompanyName",
                                                        "CompanyId",
                                                        "ContactName",
                                                        "CompanyId"
                                                };

            List<OpportunityFindResult> matches = velriRenAPI.FindOpportunities(query,
                                                                                   string.Empty,
                                                                                   null,
                                                                                   null, null,
                                                                                   queryColumns);

            return matches;
        }

        public override int GetIdFromFindResult(OpportunityFindResult findResult) {
            return findResult.Id;
        }

        protected override OpportunityApi InstantiateAndConnectToApi(VelriRenIntegratorSDKConnection sdkConnection) {
            return new OpportunityApi(sdkConnection.VelriRenCredentials);
        }

        /// <summary>
        /// Posts the opportunity first, since each item needs its Id. It then stamps that Id on
        /// every input item, posts it and appends the server's version to the returned detail.
        /// Input OpportunityItemDetails must be non-null, and the input items are mutated. An
        /// exception on any item propagates with the opportunity and earlier items already saved.
        /// </summary>
        protected override OpportunityDetail CreateVelriRenRecord(OpportunityApi velrirenApi, OpportunityDetail objectToCreate, int recordIndexInInputDocument) {
            OpportunityDetail postedToWsDetails = new OpportunityDetail(velrirenApi.AddOrUpdateOpportunity(objectToCreate));
            foreach (OpportunityItemDetail opportunityItem in objectToCreate.OpportunityItemDetails) {
                opportunityItem.OpportunityId = postedToWsDetails.Id;
                postedToWsDetails.OpportunityItemDetails.Add(new OpportunityItemDetail(velrirenApi.AddOrUpdateOpportunityItem(opportunityItem, false)));
            }

            return postedToWsDetails;
        }

        /// <summary>
        /// Same steps as CreateVelriRenRecord; keep the two in step when changing either.
        /// </summary>
        protected override OpportunityDetail UpdateVelriRenRecord(OpportunityApi velrirenApi, OpportunityDetail objectToUpdate, int recordIndexInInputDocument) {
            OpportunityDetail postedToWsDetails = new OpportunityDetail(velrirenApi.AddOrUpdateOpportunity(objectToUpdate));
            foreach (OpportunityItemDetail opportunityItem in objectToUpdate.OpportunityItemDetails) {
                opportunityItem.OpportunityId = postedToWsDetails.Id;
                postedToWsDetails.OpportunityItemDetails.Add(new OpportunityItemDetail(velrirenApi.AddOrUpdateOpportunityItem(opportunityItem, false)));
            }

            return postedToWsDetails;
        }

        /// <summary>
        /// Uses the name when present and non-blank; otherwise the base text, which is also used
        /// for a null record.
        /// </summary>
        public override string GetFriendlyRecordIdentifier(OpportunityDetail processedRecord, int recordIndex) {
            return processedRecord != null && !string.IsNullOrWhiteSpace(processedRecord.OpportunityName)
                           ? string.Format("opportunity with Name [{0}]", processedRecord.OpportunityName)
                           : base.GetFriendlyRecordIdentifier(processedRecord, recordIndex);
        }
    }
}
