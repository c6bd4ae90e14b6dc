/*
 * Copies an agreement board default find result between the local model type and the agreement API
 * service type, one method per direction. Both methods return null for a null source and otherwise
 * create a new object and copy the same seven fields one to one, so the two types have to keep
 * matching property sets.
 */
namespace DorteRen {
    internal partial class MappingHelper {
        /// <summary>
        /// A null local result maps to null, so callers can pass optional results straight through.
        /// Otherwise a new service-side object receives Id, BoardId, AgreementId, ServiceTypeId,
        /// DefaultFlag, UpdatedBy and LastUpdate by direct assignment.
        /// </summary>
        internal DorteRen.AgreementApiService.AgreementBoardDefaultFindResult GetApiAgreementBoardDefaultFindResult(AgreementBoardDefaultFindResult agreementBoardDefaultFindResult, DorteRen.AgreementApiService.AgreementBoardDefaultFindResult api2AgreementBoardDefaultFindResult) {
            if ((agreementBoardDefaultFindResult == null)) {
                return null;
            }
            DorteRen.AgreementApiService.AgreementBoardDefaultFindResult apiAgreementBoardDefaultFindResult = new DorteRen.AgreementApiService.AgreementBoardDefaultFindResult();
            apiAgreementBoardDefaultFindResult.Id = agreementBoardDefaultFindResult.Id;
            apiAgreementBoardDefaultFindResult.BoardId = agreementBoardDefaultFindResult.BoardId;
            apiAgreementBoardDefaultFindResult.AgreementId = agreementBoardDefaultFindResult.AgreementId;
            apiAgreementBoardDefaultFindResult.ServiceTypeId = agreementBoardDefaultFindResult.ServiceTypeId;
            apiAgreementBoardDefaultFindResult.DefaultFlag = agreementBoardDefaultFindResult.DefaultFlag;
            apiAgreementBoardDefaultFindResult.UpdatedBy = agreementBoardDefaultFindResult.UpdatedBy;
            apiAgreementBoardDefaultFindResult.LastUpdate = agreementBoardDefaultFindResult.LastUpdate;
            return apiAgreementBoardDefaultFindResult;
        }
        
        /// <summary>
        /// This is the reverse of the copy above and uses the same null rule. A field added to
        /// either type must be added to both methods, or it is silently dropped in one direction.
        /// </summary>
        internal DorteRen.AgreementBoardDefaultFindResult GetLocalAgreementBoardDefaultFindResult(DorteRen.AgreementApiService.AgreementBoardDefaultFindResult agreementBoardDefaultFindResult) {
            if ((agreementBoardDefaultFindResult == null)) {
                return null;
            }
            DorteRen.AgreementBoardDefaultFindResult localAgreementBoardDefaultFindResult = new DorteRen.AgreementBoardDefaultFindResult();
            localAgreementBoardDefaultFindResult.Id = agreementBoardDefaultFindResult.Id;
            localAgreementBoardDefaultFindResult.BoardId = agreementBoardDefaultFindResult.BoardId;
            localAgreementBoardDefaultFindResult.AgreementId = agreementBoardDefaultFindResult.AgreementId;
            localAgreementBoardDefaultFindResult.ServiceTypeId = agreementBoardDefaultFindResult.ServiceTypeId;
            localAgreementBoardDefaultFindResult.DefaultFlag = agreementBoardDefaultFindResult.DefaultFlag;
            localAgreementBoardDefaultFindResult.UpdatedBy = agreementBoardDefaultFindResult.UpdatedBy;
            localAgreementBoardDefaultFindResult.LastUpdate = agreementBoardDefaultFindResult.LastUpdate;
            return localAgreementBoardDefaultFindResult;
        }
    }
}
