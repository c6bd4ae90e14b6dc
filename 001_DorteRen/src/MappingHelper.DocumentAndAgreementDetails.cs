using DorteRen.DocumentApiService;
using DorteRen.AgreementApiService;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        /// <summary>
        /// Builds a new proxy document from the local one; a null input gives null, and the
        /// api2DocumentInfo argument is never read.
        /// </summary>
        internal DocumentApiService.DocumentInfo GetApiDocumentInfo(DocumentInfo documentInfo,DocumentApiService.DocumentInfo api2DocumentInfo)
                {
                	if (documentInfo == null)
					{
						return null;
					}
		
		            // Values are copied field by field, so Content and the other reference values
		            // are assigned as they stand rather than rebuilt here.
		            return new DocumentApiService.DocumentInfo()
					{
						Id = documentInfo.Id,
						Title = documentInfo.Title,
						FileName = documentInfo.FileName,
						ServerFileName = documentInfo.ServerFileName,
						Path = documentInfo.Path,
						LastUpdated = documentInfo.LastUpdated,
						Owner = documentInfo.Owner,
						IsLink = documentInfo.IsLink,
						IsImage = documentInfo.IsImage,
						IsPublic = documentInfo.IsPublic,
						ChildDesc = documentInfo.ChildDesc,
						Content = documentInfo.Content,
					    };
                }
        
        /// <summary>
        /// Builds a new local document from the proxy; a null input gives null.
        /// </summary>
        internal DocumentInfo GetLocalDocumentInfo(DocumentApiService.DocumentInfo documentInfo)
                {
					if (documentInfo == null)
					{
						return null;
					}
		
		            return new DocumentInfo()
					{
						Id = documentInfo.Id,
						Title = documentInfo.Title,
						FileName = documentInfo.FileName,
						ServerFileName = documentInfo.ServerFileName,
						Path = documentInfo.Path,
						LastUpdated = documentInfo.LastUpdated,
						Owner = documentInfo.Owner,
						IsLink = documentInfo.IsLink,
						IsImage = documentInfo.IsImage,
						IsPublic = documentInfo.IsPublic,
						ChildDesc = documentInfo.ChildDesc,
						Content = documentInfo.Content,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy find result; a null input gives null, and the api2DocumentFindResult
        /// argument is never read.
        /// </summary>
        internal DocumentApiService.DocumentFindResult GetApiDocumentFindResult(DocumentFindResult documentFindResult,DocumentApiService.DocumentFindResult api2DocumentFindResult)
                {
                	if (documentFindResult == null)
					{
						return null;
					}
		
		            return new DocumentApiService.DocumentFindResult()
					{
					Id = documentFindResult.Id,
						DocumentRelationshipId = documentFindResult.DocumentRelationshipId,
						Title = documentFindResult.Title,
						FileName = documentFindResult.FileName,
						ServerFileName = documentFindResult.ServerFileName,
						Path = documentFindResult.Path,
						IsPublic = documentFindResult.IsPublic,
						IsLink = documentFindResult.IsLink,
						IsTemplate = documentFindResult.IsTemplate,
						LastUpdated = documentFindResult.LastUpdated,
						UpdatedBy = documentFindResult.UpdatedBy,
						AgreementId = documentFindResult.AgreementId,
						CompanyId = documentFindResult.CompanyId,
						ContactId = documentFindResult.ContactId,
						ConfigurationId = documentFindResult.ConfigurationId,
						ProjectId = documentFindResult.ProjectId,
						OpportunityId = documentFindResult.OpportunityId,
						TicketId = documentFindResult.TicketId,
						ServiceTemplateId = documentFindResult.ServiceTemplateId,
						ExpenseEntryId = documentFindResult.ExpenseEntryId,
						PurchaseOrderId = documentFindResult.PurchaseOrderId,
						SalesOrderId = documentFindResult.SalesOrderId,
						RmaId = documentFindResult.RmaId,
					    };
                }
        
        /// <summary>
        /// Builds a new local find result from the proxy; a null input gives null.
        /// </summary>
        internal DocumentFindResult GetLocalDocumentFindResult(DocumentApiService.DocumentFindResult documentFindResult)
                {
					if (documentFindResult == null)
					{
						return null;
					}
		
		            return new DocumentFindResult()
					{
					Id = documentFindResult.Id,
						DocumentRelationshipId = documentFindResult.DocumentRelationshipId,
						Title = documentFindResult.Title,
						FileName = documentFindResult.FileName,
						ServerFileName = documentFindResult.ServerFileName,
						Path = documentFindResult.Path,
						IsPublic = documentFindResult.IsPublic,
						IsLink = documentFindResult.IsLink,
						IsTemplate = documentFindResult.IsTemplate,
						LastUpdated = documentFindResult.LastUpdated,
						UpdatedBy = documentFindResult.UpdatedBy,
						AgreementId = documentFindResult.AgreementId,
						CompanyId = documentFindResult.CompanyId,
						ContactId = documentFindResult.ContactId,
						ConfigurationId = documentFindResult.ConfigurationId,
						ProjectId = documentFindResult.ProjectId,
						OpportunityId = documentFindResult.OpportunityId,
						TicketId = documentFindResult.TicketId,
						ServiceTemplateId = documentFindResult.ServiceTemplateId,
						ExpenseEntryId = documentFindResult.ExpenseEntryId,
						PurchaseOrderId = documentFindResult.PurchaseOrderId,
						SalesOrderId = documentFindResult.SalesOrderId,
						RmaId = documentFindResult.RmaId,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy agreement site; a null input gives null, and the api2AgreementSite
        /// argument is never read.
        /// </summary>
        internal AgreementApiService.AgreementSite GetApiAgreementSite(AgreementSite agreementSite,AgreementApiService.AgreementSite api2AgreementSite)
                {
                	if (agreementSite == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementSite()
					{
						Id = agreementSite.Id,
						AgreementId = agreementSite.AgreementId,
						CompanyId = agreementSite.CompanyId,
						AddressId = agreementSite.AddressId,
						LastUpdate = agreementSite.LastUpdate,
						UpdatedBy = agreementSite.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local agreement site from the proxy; a null input gives null.
        /// </summary>
        internal AgreementSite GetLocalAgreementSite(AgreementApiService.AgreementSite agreementSite)
                {
					if (agreementSite == null)
					{
						return null;
					}
		
		            return new AgreementSite()
					{
						Id = agreementSite.Id,
						AgreementId = agreementSite.AgreementId,
						CompanyId = agreementSite.CompanyId,
						AddressId = agreementSite.AddressId,
						LastUpdate = agreementSite.LastUpdate,
						UpdatedBy = agreementSite.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy site find result; a null input gives null, and the second argument is
        /// never read.
        /// </summary>
        internal AgreementApiService.AgreementSiteFindResult GetApiAgreementSiteFindResult(AgreementSiteFindResult agreementSiteFindResult,AgreementApiService.AgreementSiteFindResult api2AgreementSiteFindResult)
                {
                	if (agreementSiteFindResult == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementSiteFindResult()
					{
					Id = agreementSiteFindResult.Id,
						AgreementId = agreementSiteFindResult.AgreementId,
						CompanyId = agreementSiteFindResult.CompanyId,
						AddressId = agreementSiteFindResult.AddressId,
						LastUpdate = agreementSiteFindResult.LastUpdate,
						UpdatedBy = agreementSiteFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local site find result; a null input gives null.
        /// </summary>
        internal AgreementSiteFindResult GetLocalAgreementSiteFindResult(AgreementApiService.AgreementSiteFindResult agreementSiteFindResult)
                {
					if (agreementSiteFindResult == null)
					{
						return null;
					}
		
		            return new AgreementSiteFindResult()
					{
					Id = agreementSiteFindResult.Id,
						AgreementId = agreementSiteFindResult.AgreementId,
						CompanyId = agreementSiteFindResult.CompanyId,
						AddressId = agreementSiteFindResult.AddressId,
						LastUpdate = agreementSiteFindResult.LastUpdate,
						UpdatedBy = agreementSiteFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy work type; a null input gives null.
        /// </summary>
        internal AgreementApiService.AgreementWorkType GetApiAgreementWorkType(AgreementWorkType agreementWorkType,AgreementApiService.AgreementWorkType api2AgreementWorkType)
                {
                	if (agreementWorkType == null)
					{
						return null;
					}
		
		            // The result is always a new proxy object; the api2AgreementWorkType argument
		            // is never read, so passing an existing proxy does not update it or copy any
		            // of its values.
		            AgreementApiService.AgreementWorkType mapping_RetVal_7EEDD87A = new AgreementApiService.AgreementWorkType();
        		mapping_RetVal_7EEDD87A.Id = agreementWorkType.Id;
        		mapping_RetVal_7EEDD87A.WorkTypeId = agreementWorkType.WorkTypeId;
        		mapping_RetVal_7EEDD87A.AgreementId = agreementWorkType.AgreementId;
        		mapping_RetVal_7EEDD87A.LocationId = agreementWorkType.LocationId;
        		// RateType is read as nullable here: when it is null the proxy's RateType is left
        		// at whatever the new proxy object starts with, rather than being set to a
        		// converted value.
        		if (agreementWorkType.RateType != null)
        		{
        			// The enum is carried over by its member name, not its number, so the local
        			// RateType and the proxy RateType must keep matching member names; renaming a
        			// member on one side breaks the conversion even if the numbers still agree.
        			mapping_RetVal_7EEDD87A.RateType = GetEnumValue<AgreementApiService.RateType>(agreementWorkType.RateType.ToString());
        		}
        		mapping_RetVal_7EEDD87A.Rate = agreementWorkType.Rate;
        		mapping_RetVal_7EEDD87A.EffectiveDate = agreementWorkType.EffectiveDate;
        		mapping_RetVal_7EEDD87A.EndingDate = agreementWorkType.EndingDate;
        		// Same null rule as RateType: a null BillTime is skipped and the proxy keeps its
        		// starting value.
        		if (agreementWorkType.BillTime != null)
        		{
        			mapping_RetVal_7EEDD87A.BillTime = GetEnumValue<AgreementApiService.BillableOptions>(agreementWorkType.BillTime.ToString());
        		}
        		mapping_RetVal_7EEDD87A.HoursMin = agreementWorkType.HoursMin;
        		mapping_RetVal_7EEDD87A.HoursMax = agreementWorkType.HoursMax;
        		mapping_RetVal_7EEDD87A.AddressId = agreementWorkType.AddressId;
        		mapping_RetVal_7EEDD87A.LastUpdate = agreementWorkType.LastUpdate;
        		mapping_RetVal_7EEDD87A.UpdatedBy = agreementWorkType.UpdatedBy;
        		return mapping_RetVal_7EEDD87A;
                }
        
        /// <summary>
        /// Builds a new local work type from the proxy; a null input gives null.
        /// </summary>
        internal AgreementWorkType GetLocalAgreementWorkType(AgreementApiService.AgreementWorkType agreementWorkType)
                {
					if (agreementWorkType == null)
					{
						return null;
					}
		
		            // The result is always a fresh local object built only from the proxy's
		            // values.
		            AgreementWorkType mapping_RetVal_9D567DED = new AgreementWorkType();
        		mapping_RetVal_9D567DED.Id = agreementWorkType.Id;
        		mapping_RetVal_9D567DED.WorkTypeId = agreementWorkType.WorkTypeId;
        		mapping_RetVal_9D567DED.AgreementId = agreementWorkType.AgreementId;
        		mapping_RetVal_9D567DED.LocationId = agreementWorkType.LocationId;
        		if (agreementWorkType.RateType != null)
        		{
        			// Conversion from the proxy enum back to the local RateType goes by name, so
        			// the two enums need the same member names in both directions.
        			mapping_RetVal_9D567DED.RateType = GetEnumValue<RateType>(agreementWorkType.RateType.ToString());
        		}
        		mapping_RetVal_9D567DED.Rate = agreementWorkType.Rate;
        		mapping_RetVal_9D567DED.EffectiveDate = agreementWorkType.EffectiveDate;
        		mapping_RetVal_9D567DED.EndingDate = agreementWorkType.EndingDate;
        		if (agreementWorkType.BillTime != null)
        		{
        			// BillableOptions is converted by name, the same as in the outgoing mapping,
        			// so both sides of a round trip depend on identical member names.
        			mapping_RetVal_9D567DED.BillTime = GetEnumValue<BillableOptions>(agreementWorkType.BillTime.ToString());
        		}
        		mapping_RetVal_9D567DED.HoursMin = agreementWorkType.HoursMin;
        		mapping_RetVal_9D567DED.HoursMax = agreementWorkType.HoursMax;
        		mapping_RetVal_9D567DED.AddressId = agreementWorkType.AddressId;
        		mapping_RetVal_9D567DED.LastUpdate = agreementWorkType.LastUpdate;
        		mapping_RetVal_9D567DED.UpdatedBy = agreementWorkType.UpdatedBy;
        		return mapping_RetVal_9D567DED;
                }
        
        /// <summary>
        /// Builds a new proxy work type find result from only the fields listed; a null input gives
        /// null, and the second argument is never read.
        /// </summary>
        internal AgreementApiService.AgreementWorkTypeFindResult GetApiAgreementWorkTypeFindResult(AgreementWorkTypeFindResult agreementWorkTypeFindResult,AgreementApiService.AgreementWorkTypeFindResult api2AgreementWorkTypeFindResult)
                {
                	if (agreementWorkTypeFindResult == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementWorkTypeFindResult()
					{
					Id = agreementWorkTypeFindResult.Id,
						WorkTypeId = agreementWorkTypeFindResult.WorkTypeId,
						AgreementId = agreementWorkTypeFindResult.AgreementId,
						LocationId = agreementWorkTypeFindResult.LocationId,
						Rate = agreementWorkTypeFindResult.Rate,
						EffectiveDate = agreementWorkTypeFindResult.EffectiveDate,
						EndingDate = agreementWorkTypeFindResult.EndingDate,
						HoursMin = agreementWorkTypeFindResult.HoursMin,
						HoursMax = agreementWorkTypeFindResult.HoursMax,
						AddressId = agreementWorkTypeFindResult.AddressId,
						LastUpdate = agreementWorkTypeFindResult.LastUpdate,
						UpdatedBy = agreementWorkTypeFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local work type find result from only the fields listed; a null input gives
        /// null.
        /// </summary>
        internal AgreementWorkTypeFindResult GetLocalAgreementWorkTypeFindResult(AgreementApiService.AgreementWorkTypeFindResult agreementWorkTypeFindResult)
                {
					if (agreementWorkTypeFindResult == null)
					{
						return null;
					}
		
		            return new AgreementWorkTypeFindResult()
					{
					Id = agreementWorkTypeFindResult.Id,
						WorkTypeId = agreementWorkTypeFindResult.WorkTypeId,
						AgreementId = agreementWorkTypeFindResult.AgreementId,
						LocationId = agreementWorkTypeFindResult.LocationId,
						Rate = agreementWorkTypeFindResult.Rate,
						EffectiveDate = agreementWorkTypeFindResult.EffectiveDate,
						EndingDate = agreementWorkTypeFindResult.EndingDate,
						HoursMin = agreementWorkTypeFindResult.HoursMin,
						HoursMax = agreementWorkTypeFindResult.HoursMax,
						AddressId = agreementWorkTypeFindResult.AddressId,
						LastUpdate = agreementWorkTypeFindResult.LastUpdate,
						UpdatedBy = agreementWorkTypeFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy work role; a null input gives null.
        /// </summary>
        internal AgreementApiService.AgreementWorkRole GetApiAgreementWorkRole(AgreementWorkRole agreementWorkRole,AgreementApiService.AgreementWorkRole api2AgreementWorkRole)
                {
                	if (agreementWorkRole == null)
					{
						return null;
					}
		
		            // The api2AgreementWorkRole argument is never read; a new proxy is built every
		            // call.
		            AgreementApiService.AgreementWorkRole mapping_RetVal_C18291AD = new AgreementApiService.AgreementWorkRole();
        		mapping_RetVal_C18291AD.Id = agreementWorkRole.Id;
        		mapping_RetVal_C18291AD.WorkRoleId = agreementWorkRole.WorkRoleId;
        		mapping_RetVal_C18291AD.AgreementId = agreementWorkRole.AgreementId;
        		mapping_RetVal_C18291AD.LocationId = agreementWorkRole.LocationId;
        		// A null RateType is skipped, so the proxy keeps its starting value instead of
        		// receiving a converted one.
        		if (agreementWorkRole.RateType != null)
        		{
        			mapping_RetVal_C18291AD.RateType = GetEnumValue<AgreementApiService.RateType>(agreementWorkRole.RateType.ToString());
        		}
        		mapping_RetVal_C18291AD.Rate = agreementWorkRole.Rate;
        		mapping_RetVal_C18291AD.LimitTo = agreementWorkRole.LimitTo;
        		mapping_RetVal_C18291AD.EffectiveDate = agreementWorkRole.EffectiveDate;
        		mapping_RetVal_C18291AD.EndingDate = agreementWorkRole.EndingDate;
        		mapping_RetVal_C18291AD.LastUpdate = agreementWorkRole.LastUpdate;
        		mapping_RetVal_C18291AD.UpdatedBy = agreementWorkRole.UpdatedBy;
        		return mapping_RetVal_C18291AD;
                }
        
        /// <summary>
        /// Builds a new local work role from the proxy; a null input gives null.
        /// </summary>
        internal AgreementWorkRole GetLocalAgreementWorkRole(AgreementApiService.AgreementWorkRole agreementWorkRole)
                {
					if (agreementWorkRole == null)
					{
						return null;
					}
		
		            // Builds a new local work role; the proxy passed in is only read.
		            AgreementWorkRole mapping_RetVal_BA5DDCFE = new AgreementWorkRole();
        		mapping_RetVal_BA5DDCFE.Id = agreementWorkRole.Id;
        		mapping_RetVal_BA5DDCFE.WorkRoleId = agreementWorkRole.WorkRoleId;
        		mapping_RetVal_BA5DDCFE.AgreementId = agreementWorkRole.AgreementId;
        		mapping_RetVal_BA5DDCFE.LocationId = agreementWorkRole.LocationId;
        		if (agreementWorkRole.RateType != null)
        		{
        			// RateType comes back by member name, so the local and proxy enums must share
        			// names.
        			mapping_RetVal_BA5DDCFE.RateType = GetEnumValue<RateType>(agreementWorkRole.RateType.ToString());
        		}
        		mapping_RetVal_BA5DDCFE.Rate = agreementWorkRole.Rate;
        		mapping_RetVal_BA5DDCFE.LimitTo = agreementWorkRole.LimitTo;
        		mapping_RetVal_BA5DDCFE.EffectiveDate = agreementWorkRole.EffectiveDate;
        		mapping_RetVal_BA5DDCFE.EndingDate = agreementWorkRole.EndingDate;
        		mapping_RetVal_BA5DDCFE.LastUpdate = agreementWorkRole.LastUpdate;
        		mapping_RetVal_BA5DDCFE.UpdatedBy = agreementWorkRole.UpdatedBy;
        		return mapping_RetVal_BA5DDCFE;
                }
        
        /// <summary>
        /// Builds a new proxy work role find result from only the fields listed; a null input gives
        /// null, and the second argument is never read.
        /// </summary>
        internal AgreementApiService.AgreementWorkRoleFindResult GetApiAgreementWorkRoleFindResult(AgreementWorkRoleFindResult agreementWorkRoleFindResult,AgreementApiService.AgreementWorkRoleFindResult api2AgreementWorkRoleFindResult)
                {
                	if (agreementWorkRoleFindResult == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementWorkRoleFindResult()
					{
					Id = agreementWorkRoleFindResult.Id,
						WorkRoleId = agreementWorkRoleFindResult.WorkRoleId,
						AgreementId = agreementWorkRoleFindResult.AgreementId,
						LocationId = agreementWorkRoleFindResult.LocationId,
						Rate = agreementWorkRoleFindResult.Rate,
						LimitTo = agreementWorkRoleFindResult.LimitTo,
						EffectiveDate = agreementWorkRoleFindResult.EffectiveDate,
						EndingDate = agreementWorkRoleFindResult.EndingDate,
						LastUpdate = agreementWorkRoleFindResult.LastUpdate,
						UpdatedBy = agreementWorkRoleFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local work role find result from only the fields listed; a null input gives
        /// null.
        /// </summary>
        internal AgreementWorkRoleFindResult GetLocalAgreementWorkRoleFindResult(AgreementApiService.AgreementWorkRoleFindResult agreementWorkRoleFindResult)
                {
					if (agreementWorkRoleFindResult == null)
					{
						return null;
					}
		
		            return new AgreementWorkRoleFindResult()
					{
					Id = agreementWorkRoleFindResult.Id,
						WorkRoleId = agreementWorkRoleFindResult.WorkRoleId,
						AgreementId = agreementWorkRoleFindResult.AgreementId,
						LocationId = agreementWorkRoleFindResult.LocationId,
						Rate = agreementWorkRoleFindResult.Rate,
						LimitTo = agreementWorkRoleFindResult.LimitTo,
						EffectiveDate = agreementWorkRoleFindResult.EffectiveDate,
						EndingDate = agreementWorkRoleFindResult.EndingDate,
						LastUpdate = agreementWorkRoleFindResult.LastUpdate,
						UpdatedBy = agreementWorkRoleFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy adjustment; a null input gives null, and the api2AgreementAdjustment
        /// argument is never read.
        /// </summary>
        internal AgreementApiService.AgreementAdjustment GetApiAgreementAdjustment(AgreementAdjustment agreementAdjustment,AgreementApiService.AgreementAdjustment api2AgreementAdjustment)
                {
                	if (agreementAdjustment == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementAdjustment()
					{
						Id = agreementAdjustment.Id,
						AgreementId = agreementAdjustment.AgreementId,
						AdjustmentAmount = agreementAdjustment.AdjustmentAmount,
						EffectiveDate = agreementAdjustment.EffectiveDate,
						Description = agreementAdjustment.Description,
						LastUpdate = agreementAdjustment.LastUpdate,
						UpdatedBy = agreementAdjustment.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local adjustment from the proxy; a null input gives null.
        /// </summary>
        internal AgreementAdjustment GetLocalAgreementAdjustment(AgreementApiService.AgreementAdjustment agreementAdjustment)
                {
					if (agreementAdjustment == null)
					{
						return null;
					}
		
		            return new AgreementAdjustment()
					{
						Id = agreementAdjustment.Id,
						AgreementId = agreementAdjustment.AgreementId,
						AdjustmentAmount = agreementAdjustment.AdjustmentAmount,
						EffectiveDate = agreementAdjustment.EffectiveDate,
						Description = agreementAdjustment.Description,
						LastUpdate = agreementAdjustment.LastUpdate,
						UpdatedBy = agreementAdjustment.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy adjustment find result; a null input gives null, and the second
        /// argument is never read.
        /// </summary>
        internal AgreementApiService.AgreementAdjustmentFindResult GetApiAgreementAdjustmentFindResult(AgreementAdjustmentFindResult agreementAdjustmentFindResult,AgreementApiService.AgreementAdjustmentFindResult api2AgreementAdjustmentFindResult)
                {
                	if (agreementAdjustmentFindResult == null)
					{
						return null;
					}
		
		            return new AgreementApiService.AgreementAdjustmentFindResult()
					{
					Id = agreementAdjustmentFindResult.Id,
						AgreementId = agreementAdjustmentFindResult.AgreementId,
						AdjustmentAmount = agreementAdjustmentFindResult.AdjustmentAmount,
						EffectiveDate = agreementAdjustmentFindResult.EffectiveDate,
						Description = agreementAdjustmentFindResult.Description,
						LastUpdate = agreementAdjustmentFindResult.LastUpdate,
						UpdatedBy = agreementAdjustmentFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new local adjustment find result; a null input gives null.
        /// </summary>
        internal AgreementAdjustmentFindResult GetLocalAgreementAdjustmentFindResult(AgreementApiService.AgreementAdjustmentFindResult agreementAdjustmentFindResult)
                {
					if (agreementAdjustmentFindResult == null)
					{
						return null;
					}
		
		            return new AgreementAdjustmentFindResult()
					{
					Id = agreementAdjustmentFindResult.Id,
						AgreementId = agreementAdjustmentFindResult.AgreementId,
						AdjustmentAmount = agreementAdjustmentFindResult.AdjustmentAmount,
						EffectiveDate = agreementAdjustmentFindResult.EffectiveDate,
						Description = agreementAdjustmentFindResult.Description,
						LastUpdate = agreementAdjustmentFindResult.LastUpdate,
						UpdatedBy = agreementAdjustmentFindResult.UpdatedBy,
					    };
                }
        
        /// <summary>
        /// Builds a new proxy agreement from the local one; a null input gives null.
        /// </summary>
        internal AgreementApiService.Agreement GetApiAgreement(Agreement agreement,AgreementApiService.Agreement api2Agreement)
                {
                	if (agreement == null)
					{
						return null;
					}
		
		            // The api2Agreement argument is never read; the agreement proxy is always
		            // built from scratch, so every field not listed below keeps the value a new
		            // proxy object starts with.
		            AgreementApiService.Agreement mapping_RetVal_B6B80B8 = new AgreementApiService.Agreement();
        		mapping_RetVal_B6B80B8.Id = agreement.Id;
        		mapping_RetVal_B6B80B8.AgreementTypeId = agreement.AgreementTypeId;
        		mapping_RetVal_B6B80B8.AgreementName = agreement.AgreementName;
        		mapping_RetVal_B6B80B8.ParentAgreementId = agreement.ParentAgreementId;
        		mapping_RetVal_B6B80B8.CompanyId = agreement.CompanyId;
        		mapping_RetVal_B6B80B8.ContactId = agreement.ContactId;
        		mapping_RetVal_B6B80B8.CustomerPO = agreement.CustomerPO;
        		mapping_RetVal_B6B80B8.LocationId = agreement.LocationId;
        		mapping_RetVal_B6B80B8.DepartmentId = agreement.DepartmentId;
        		mapping_RetVal_B6B80B8.RestrictLocationFlag = agreement.RestrictLocationFlag;
        		mapping_RetVal_B6B80B8.RestrictDepartmentFlag = agreement.RestrictDepartmentFlag;
        		mapping_RetVal_B6B80B8.StartDate = agreement.StartDate;
        		mapping_RetVal_B6B80B8.EndDate = agreement.EndDate;
        		mapping_RetVal_B6B80B8.NoEndingDateFlag = agreement.NoEndingDateFlag;
        		mapping_RetVal_B6B80B8.OpportunityId = agreement.OpportunityId;
        		mapping_RetVal_B6B80B8.CancelledFlag = agreement.CancelledFlag;
        		mapping_RetVal_B6B80B8.DateCancelled = agreement.DateCancelled;
        		mapping_RetVal_B6B80B8.ReasonCancelled = agreement.ReasonCancelled;
        		mapping_RetVal_B6B80B8.SlaId = agreement.SlaId;
        		mapping_RetVal_B6B80B8.SubContractCompanyId = agreement.SubContractCompanyId;
        		mapping_RetVal_B6B80B8.SubContractContactId = agreement.SubContractContactId;
        		mapping_RetVal_B6B80B8.WorkOrder = agreement.WorkOrder;
        		mapping_RetVal_B6B80B8.InternalNotes = agreement.InternalNotes;
        		// Each enum field on the agreement is copied only when it is not null and is
        		// converted by member name; a null leaves the proxy field at its starting value.
        		if (agreement.ApplicationUnits != null)
        		{
        			mapping_RetVal_B6B80B8.ApplicationUnits = GetEnumValue<AgreementApiService.ApplicationUnits>(agreement.ApplicationUnits.ToString());
        		}
        		mapping_RetVal_B6B80B8.ApplicationLimit = agreement.ApplicationLimit;
        		// ApplicationCycle follows the same null-skip and by-name rule as
        		// ApplicationUnits.
        		if (agreement.ApplicationCycle != null)
        		{
        			mapping_RetVal_B6B80B8.ApplicationCycle = GetEnumValue<AgreementApiService.ApplicationCycle>(agreement.ApplicationCycle.ToString());
        		}
        		// PeriodType follows the same null-skip and by-name rule.
        		if (agreement.PeriodType != null)
        		{
        			mapping_RetVal_B6B80B8.PeriodType = GetEnumValue<AgreementApiService.PeriodType>(agreement.PeriodType.ToString());
        		}
        		mapping_RetVal_B6B80B8.ApplicationUnlimitedFlag = agreement.ApplicationUnlimitedFlag;
        		mapping_RetVal_B6B80B8.OneTimeFlag = agreement.OneTimeFlag;
        		mapping_RetVal_B6B80B8.CoverAgreementTime = agreement.CoverAgreementTime;
        		mapping_RetVal_B6B80B8.CoverAgreementProduct = agreement.CoverAgreementProduct;
        		mapping_RetVal_B6B80B8.CoverAgreementExpense = agreement.CoverAgreementExpense;
        		mapping_RetVal_B6B80B8.CoverSalesTax = agreement.CoverSalesTax;
        		mapping_RetVal_B6B80B8.CarryOverUnused = agreement.CarryOverUnused;
        		mapping_RetVal_B6B80B8.AllowOverrruns = agreement.AllowOverrruns;
        		mapping_RetVal_B6B80B8.ExpiredDays = agreement.ExpiredDays;
        		mapping_RetVal_B6B80B8.Limit = agreement.Limit;
        		mapping_RetVal_B6B80B8.ExpireWhenZero = agreement.ExpireWhenZero;
        		mapping_RetVal_B6B80B8.ChargeToFirm = agreement.ChargeToFirm;
        		// EmployeeCompRate is converted by name into the proxy's EmployeeCompRate enum;
        		// its member names must match the local enum.
        		if (agreement.EmployeeCompRate != null)
        		{
        			mapping_RetVal_B6B80B8.EmployeeCompRate = GetEnumValue<AgreementApiService.EmployeeCompRate>(agreement.EmployeeCompRate.ToString());
        		}
        		// EmployeeCompNotExceed follows the same null-skip and by-name rule.
        		if (agreement.EmployeeCompNotExceed != null)
        		{
        			mapping_RetVal_B6B80B8.EmployeeCompNotExceed = GetEnumValue<AgreementApiService.EmployeeCompNotExceed>(agreement.EmployeeCompNotExceed.ToString());
        		}
        		mapping_RetVal_B6B80B8.CompHourlyRate = agreement.CompHourlyRate;
        		mapping_RetVal_B6B80B8.CompLimitAmount = agreement.CompLimitAmount;
        		mapping_RetVal_B6B80B8.BillCycleId = agreement.BillCycleId;
        		mapping_RetVal_B6B80B8.BillOneTimeFlag = agreement.BillOneTimeFlag;
        		mapping_RetVal_B6B80B8.BillTermsId = agreement.BillTermsId;
        		// InvoicingCycle follows the same null-skip and by-name rule.
        		if (agreement.InvoicingCycle != null)
        		{
        			mapping_RetVal_B6B80B8.InvoicingCycle = GetEnumValue<AgreementApiService.InvoicingCycle>(agreement.InvoicingCycle.ToString());
        		}
        		mapping_RetVal_B6B80B8.BillToCompanyId = agreement.BillToCompanyId;
        		mapping_RetVal_B6B80B8.BillToAddressId = agreement.BillToAddressId;
        		mapping_RetVal_B6B80B8.BillAmount = agreement.BillAmount;
        		mapping_RetVal_B6B80B8.Taxable = agreement.Taxable;
        		mapping_RetVal_B6B80B8.ProrateFirstBill = agreement.ProrateFirstBill;
        		mapping_RetVal_B6B80B8.BillStartDate = agreement.BillStartDate;
        		mapping_RetVal_B6B80B8.TaxCodeId = agreement.TaxCodeId;
        		mapping_RetVal_B6B80B8.RestrictDownPayment = agreement.RestrictDownPayment;
        		mapping_RetVal_B6B80B8.InvoiceDescription = agreement.InvoiceDescription;
        		mapping_RetVal_B6B80B8.TopComment = agreement.TopComment;
        		mapping_RetVal_B6B80B8.BottomComment = agreement.BottomComment;
        		mapping_RetVal_B6B80B8.WorkRoleId = agreement.WorkRoleId;
        		mapping_RetVal_B6B80B8.WorkTypeId = agreement.WorkTypeId;
        		mapping_RetVal_B6B80B8.ProjectTypeId = agreement.ProjectTypeId;
        		mapping_RetVal_B6B80B8.InvoiceTemplateId = agreement.InvoiceTemplateId;
        		// BillTime, BillExpenses and BillProducts all convert into the one proxy
        		// BillableOptions enum, so each of the three local values must be a name that
        		// BillableOptions has.
        		if (agreement.BillTime != null)
        		{
        			mapping_RetVal_B6B80B8.BillTime = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillTime.ToString());
        		}
        		if (agreement.BillExpenses != null)
        		{
        			mapping_RetVal_B6B80B8.BillExpenses = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillExpenses.ToString());
        		}
        		if (agreement.BillProducts != null)
        		{
        			mapping_RetVal_B6B80B8.BillProducts = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillProducts.ToString());
        		}
        		mapping_RetVal_B6B80B8.BillableTimeInvoice = agreement.BillableTimeInvoice;
        		mapping_RetVal_B6B80B8.BillableExpenseInvoice = agreement.BillableExpenseInvoice;
        		mapping_RetVal_B6B80B8.BillableProductInvoice = agreement.BillableProductInvoice;
        		mapping_RetVal_B6B80B8.UpdatedBy = agreement.UpdatedBy;
        		mapping_RetVal_B6B80B8.LastUpdate = agreement.LastUpdate;
        		return mapping_RetVal_B6B80B8;
                }
        
    }
}
