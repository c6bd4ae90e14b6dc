/*
 * Converts data objects between the program's own document and agreement types and the matching
 * types in the DocumentApiService and AgreementApiService namespaces, with one method per type and
 * direction. Each GetApi method builds a new service-side object from a local one, and each
 * GetLocal method does the reverse, so the methods come in mirror-image pairs that must list the
 * same members. Every method returns null for null input and otherwise assigns members one at a
 * time onto a freshly created object. Enum-valued members are passed across by their text through
 * GetEnumValue, because the local and service enums are separate types. These methods read no
 * fields of the class, so they can be called in any order.
 */
using DorteRen.DocumentApiService;
using DorteRen.AgreementApiService;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        /// <summary>
        /// Builds a service-side DocumentInfo from a local one; only the local argument's members
        /// are read, and the result is always a newly constructed instance.
        /// </summary>
        internal DocumentApiService.DocumentInfo GetApiDocumentInfo(DocumentInfo documentInfo,DocumentApiService.DocumentInfo api2DocumentInfo)
                {
                	// A null local document maps to null rather than to an empty object, so
                	// callers must check the result before using it.
                	if (documentInfo == null)
					{
						return null;
					}
		
		            // Twelve members are assigned straight across with no conversion. A member
		            // added to either DocumentInfo type is not carried over unless a line is added
		            // here and in GetLocalDocumentInfo.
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
        /// Reverse of GetApiDocumentInfo: turns a service DocumentInfo into the local type by
        /// assigning the same twelve members in the same order, so the two methods stay mirror
        /// images.
        /// </summary>
        internal DocumentInfo GetLocalDocumentInfo(DocumentApiService.DocumentInfo documentInfo)
                {
					// Null from the service becomes null locally; no default object is
					// substituted.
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
        /// Maps a local document search result to the service type. Besides the document's own
        /// descriptive members, it carries a run of id members named after other records, from
        /// AgreementId through RmaId, all assigned as they are, including any that are unset.
        /// </summary>
        internal DocumentApiService.DocumentFindResult GetApiDocumentFindResult(DocumentFindResult documentFindResult,DocumentApiService.DocumentFindResult api2DocumentFindResult)
                {
                	// Null in gives null out, as in every mapping here.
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
        /// Mirror of GetApiDocumentFindResult for results coming back from the service. The member
        /// list is identical, so a change to one method's list belongs in the other as well.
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
        /// Maps an agreement site to the service type by plain assignment of its six members. These
        /// are ids plus the last-update time and user, so no enum conversion is involved.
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
        /// Reverse of GetApiAgreementSite, assigning the same six members from the service object
        /// onto a new local AgreementSite.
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
        /// Same six members as GetApiAgreementSite, but for the search-result type. The source and
        /// target classes are distinct types even though their member names match, so they need
        /// their own method.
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
        /// Reverse of GetApiAgreementSiteFindResult; null in gives null out, otherwise a new local
        /// result with the same six members.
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
        /// Maps an agreement work type to the service type. Unlike the work-type find-result
        /// mapping, it carries the enum-valued RateType and BillTime, and each of these is
        /// converted only after a null check placed between the plain assignments.
        /// </summary>
        internal AgreementApiService.AgreementWorkType GetApiAgreementWorkType(AgreementWorkType agreementWorkType,AgreementApiService.AgreementWorkType api2AgreementWorkType)
                {
                	if (agreementWorkType == null)
					{
						return null;
					}
		
		            // The object is filled statement by statement. Any member not assigned below
		            // keeps the value a new instance starts with.
		            AgreementApiService.AgreementWorkType apiAgreementWorkType = new AgreementApiService.AgreementWorkType();
        		apiAgreementWorkType.Id = agreementWorkType.Id;
        		apiAgreementWorkType.WorkTypeId = agreementWorkType.WorkTypeId;
        		apiAgreementWorkType.AgreementId = agreementWorkType.AgreementId;
        		apiAgreementWorkType.LocationId = agreementWorkType.LocationId;
        		// When RateType is null, no text is passed to GetEnumValue and the service member
        		// is simply not set.
        		if (agreementWorkType.RateType != null)
        		{
        			// Only the text from ToString reaches GetEnumValue, normally the member's
        			// name, so the outcome depends on that name rather than on the underlying
        			// number. For example, a member at position 0 locally and at position 2 in the
        			// service enum is passed as the same text either way.
        			apiAgreementWorkType.RateType = GetEnumValue<AgreementApiService.RateType>(agreementWorkType.RateType.ToString());
        		}
        		apiAgreementWorkType.Rate = agreementWorkType.Rate;
        		apiAgreementWorkType.EffectiveDate = agreementWorkType.EffectiveDate;
        		apiAgreementWorkType.EndingDate = agreementWorkType.EndingDate;
        		// BillTime follows the same null-checked pattern, converted to the service
        		// BillableOptions enum.
        		if (agreementWorkType.BillTime != null)
        		{
        			apiAgreementWorkType.BillTime = GetEnumValue<AgreementApiService.BillableOptions>(agreementWorkType.BillTime.ToString());
        		}
        		// HoursMin and HoursMax are assigned separately; no check that the minimum is
        		// below the maximum is made here.
        		apiAgreementWorkType.HoursMin = agreementWorkType.HoursMin;
        		apiAgreementWorkType.HoursMax = agreementWorkType.HoursMax;
        		apiAgreementWorkType.AddressId = agreementWorkType.AddressId;
        		apiAgreementWorkType.LastUpdate = agreementWorkType.LastUpdate;
        		apiAgreementWorkType.UpdatedBy = agreementWorkType.UpdatedBy;
        		return apiAgreementWorkType;
                }
        
        /// <summary>
        /// Reverse of GetApiAgreementWorkType. The enum members go the other way, from the service
        /// enums to the local RateType and BillableOptions, again through their text.
        /// </summary>
        internal AgreementWorkType GetLocalAgreementWorkType(AgreementApiService.AgreementWorkType agreementWorkType)
                {
					if (agreementWorkType == null)
					{
						return null;
					}
		
		            AgreementWorkType localAgreementWorkType = new AgreementWorkType();
        		localAgreementWorkType.Id = agreementWorkType.Id;
        		localAgreementWorkType.WorkTypeId = agreementWorkType.WorkTypeId;
        		localAgreementWorkType.AgreementId = agreementWorkType.AgreementId;
        		localAgreementWorkType.LocationId = agreementWorkType.LocationId;
        		// A null RateType from the service leaves the local member at its initial value
        		// instead of calling GetEnumValue.
        		if (agreementWorkType.RateType != null)
        		{
        			localAgreementWorkType.RateType = GetEnumValue<RateType>(agreementWorkType.RateType.ToString());
        		}
        		localAgreementWorkType.Rate = agreementWorkType.Rate;
        		localAgreementWorkType.EffectiveDate = agreementWorkType.EffectiveDate;
        		localAgreementWorkType.EndingDate = agreementWorkType.EndingDate;
        		if (agreementWorkType.BillTime != null)
        		{
        			// The local BillableOptions enum receives the service BillTime by its text,
        			// the same enum type that GetLocalAgreementWorkType uses for nothing else
        			// here.
        			localAgreementWorkType.BillTime = GetEnumValue<BillableOptions>(agreementWorkType.BillTime.ToString());
        		}
        		localAgreementWorkType.HoursMin = agreementWorkType.HoursMin;
        		localAgreementWorkType.HoursMax = agreementWorkType.HoursMax;
        		localAgreementWorkType.AddressId = agreementWorkType.AddressId;
        		localAgreementWorkType.LastUpdate = agreementWorkType.LastUpdate;
        		localAgreementWorkType.UpdatedBy = agreementWorkType.UpdatedBy;
        		return localAgreementWorkType;
                }
        
        /// <summary>
        /// This search-result mapping carries neither RateType nor BillTime, so all twelve listed
        /// members are assigned directly in one object initializer with no conversion.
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
        /// Reverse of GetApiAgreementWorkTypeFindResult, with the same twelve members, so a member
        /// added to one list needs adding to the other.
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
        /// Maps an agreement work role. It resembles GetApiAgreementWorkType, but it has LimitTo
        /// and lacks BillTime, HoursMin, HoursMax and AddressId, which leaves RateType as its only
        /// enum conversion.
        /// </summary>
        internal AgreementApiService.AgreementWorkRole GetApiAgreementWorkRole(AgreementWorkRole agreementWorkRole,AgreementApiService.AgreementWorkRole api2AgreementWorkRole)
                {
                	if (agreementWorkRole == null)
					{
						return null;
					}
		
		            AgreementApiService.AgreementWorkRole apiAgreementWorkRole = new AgreementApiService.AgreementWorkRole();
        		apiAgreementWorkRole.Id = agreementWorkRole.Id;
        		apiAgreementWorkRole.WorkRoleId = agreementWorkRole.WorkRoleId;
        		apiAgreementWorkRole.AgreementId = agreementWorkRole.AgreementId;
        		apiAgreementWorkRole.LocationId = agreementWorkRole.LocationId;
        		// RateType is converted only when present; null leaves the service member at its
        		// starting value.
        		if (agreementWorkRole.RateType != null)
        		{
        			apiAgreementWorkRole.RateType = GetEnumValue<AgreementApiService.RateType>(agreementWorkRole.RateType.ToString());
        		}
        		apiAgreementWorkRole.Rate = agreementWorkRole.Rate;
        		// LimitTo is assigned as it is, with no relation checked against Rate or the
        		// dates.
        		apiAgreementWorkRole.LimitTo = agreementWorkRole.LimitTo;
        		apiAgreementWorkRole.EffectiveDate = agreementWorkRole.EffectiveDate;
        		apiAgreementWorkRole.EndingDate = agreementWorkRole.EndingDate;
        		apiAgreementWorkRole.LastUpdate = agreementWorkRole.LastUpdate;
        		apiAgreementWorkRole.UpdatedBy = agreementWorkRole.UpdatedBy;
        		return apiAgreementWorkRole;
                }
        
        /// <summary>
        /// Reverse of GetApiAgreementWorkRole, converting the service RateType to the local enum by
        /// its text and assigning the rest directly.
        /// </summary>
        internal AgreementWorkRole GetLocalAgreementWorkRole(AgreementApiService.AgreementWorkRole agreementWorkRole)
                {
					if (agreementWorkRole == null)
					{
						return null;
					}
		
		            AgreementWorkRole localAgreementWorkRole = new AgreementWorkRole();
        		localAgreementWorkRole.Id = agreementWorkRole.Id;
        		localAgreementWorkRole.WorkRoleId = agreementWorkRole.WorkRoleId;
        		localAgreementWorkRole.AgreementId = agreementWorkRole.AgreementId;
        		localAgreementWorkRole.LocationId = agreementWorkRole.LocationId;
        		if (agreementWorkRole.RateType != null)
        		{
        			localAgreementWorkRole.RateType = GetEnumValue<RateType>(agreementWorkRole.RateType.ToString());
        		}
        		localAgreementWorkRole.Rate = agreementWorkRole.Rate;
        		localAgreementWorkRole.LimitTo = agreementWorkRole.LimitTo;
        		localAgreementWorkRole.EffectiveDate = agreementWorkRole.EffectiveDate;
        		localAgreementWorkRole.EndingDate = agreementWorkRole.EndingDate;
        		localAgreementWorkRole.LastUpdate = agreementWorkRole.LastUpdate;
        		localAgreementWorkRole.UpdatedBy = agreementWorkRole.UpdatedBy;
        		return localAgreementWorkRole;
                }
        
        /// <summary>
        /// Search-result form of the work role: the same members as GetApiAgreementWorkRole minus
        /// RateType, all assigned directly.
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
        /// Reverse of GetApiAgreementWorkRoleFindResult, listing the same ten members.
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
        /// Maps an agreement adjustment. AdjustmentAmount is assigned as it is, with no sign or
        /// range check, so whatever the local object holds reaches the result unchanged.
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
        /// Reverse of GetApiAgreementAdjustment, with the same seven members in the same order.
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
        /// Search-result form of the adjustment, carrying the same seven members as
        /// GetApiAgreementAdjustment.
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
        /// Reverse of GetApiAgreementAdjustmentFindResult; null in gives null out.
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
        /// Builds the service-side Agreement from a local one, the largest mapping in this file.
        /// Most members are assigned directly. Nine enum-valued ones (ApplicationUnits,
        /// ApplicationCycle, PeriodType, EmployeeCompRate, EmployeeCompNotExceed, InvoicingCycle,
        /// BillTime, BillExpenses, BillProducts) are converted by their text, each only when the
        /// local value is not null.
        /// </summary>
        internal AgreementApiService.Agreement GetApiAgreement(Agreement agreement,AgreementApiService.Agreement api2Agreement)
                {
                	if (agreement == null)
					{
						return null;
					}
		
		            // The object is filled statement by statement, with null checks between
		            // assignments. Any service member not named below stays at the value a new
		            // instance starts with.
		            AgreementApiService.Agreement apiAgreement = new AgreementApiService.Agreement();
        		apiAgreement.Id = agreement.Id;
        		apiAgreement.AgreementTypeId = agreement.AgreementTypeId;
        		apiAgreement.AgreementName = agreement.AgreementName;
        		apiAgreement.ParentAgreementId = agreement.ParentAgreementId;
        		apiAgreement.CompanyId = agreement.CompanyId;
        		apiAgreement.ContactId = agreement.ContactId;
        		apiAgreement.CustomerPO = agreement.CustomerPO;
        		apiAgreement.LocationId = agreement.LocationId;
        		apiAgreement.DepartmentId = agreement.DepartmentId;
        		apiAgreement.RestrictLocationFlag = agreement.RestrictLocationFlag;
        		apiAgreement.RestrictDepartmentFlag = agreement.RestrictDepartmentFlag;
        		// StartDate, EndDate and NoEndingDateFlag are assigned independently, so EndDate
        		// is passed along even when NoEndingDateFlag is set.
        		apiAgreement.StartDate = agreement.StartDate;
        		apiAgreement.EndDate = agreement.EndDate;
        		apiAgreement.NoEndingDateFlag = agreement.NoEndingDateFlag;
        		apiAgreement.OpportunityId = agreement.OpportunityId;
        		// CancelledFlag, DateCancelled and ReasonCancelled go across as a group, with no
        		// check that they agree with each other.
        		apiAgreement.CancelledFlag = agreement.CancelledFlag;
        		apiAgreement.DateCancelled = agreement.DateCancelled;
        		apiAgreement.ReasonCancelled = agreement.ReasonCancelled;
        		apiAgreement.SlaId = agreement.SlaId;
        		apiAgreement.SubContractCompanyId = agreement.SubContractCompanyId;
        		apiAgreement.SubContractContactId = agreement.SubContractContactId;
        		apiAgreement.WorkOrder = agreement.WorkOrder;
        		apiAgreement.InternalNotes = agreement.InternalNotes;
        		// ApplicationUnits, ApplicationCycle and PeriodType each convert to the service
        		// enum of the same name. A null local value leaves the service member untouched
        		// rather than forcing a chosen member.
        		if (agreement.ApplicationUnits != null)
        		{
        			apiAgreement.ApplicationUnits = GetEnumValue<AgreementApiService.ApplicationUnits>(agreement.ApplicationUnits.ToString());
        		}
        		// ApplicationLimit is assigned regardless of ApplicationUnlimitedFlag; no
        		// consistency between the limit and the flag is enforced here.
        		apiAgreement.ApplicationLimit = agreement.ApplicationLimit;
        		if (agreement.ApplicationCycle != null)
        		{
        			apiAgreement.ApplicationCycle = GetEnumValue<AgreementApiService.ApplicationCycle>(agreement.ApplicationCycle.ToString());
        		}
        		if (agreement.PeriodType != null)
        		{
        			apiAgreement.PeriodType = GetEnumValue<AgreementApiService.PeriodType>(agreement.PeriodType.ToString());
        		}
        		apiAgreement.ApplicationUnlimitedFlag = agreement.ApplicationUnlimitedFlag;
        		apiAgreement.OneTimeFlag = agreement.OneTimeFlag;
        		apiAgreement.CoverAgreementTime = agreement.CoverAgreementTime;
        		apiAgreement.CoverAgreementProduct = agreement.CoverAgreementProduct;
        		apiAgreement.CoverAgreementExpense = agreement.CoverAgreementExpense;
        		apiAgreement.CoverSalesTax = agreement.CoverSalesTax;
        		apiAgreement.CarryOverUnused = agreement.CarryOverUnused;
        		apiAgreement.AllowOverrruns = agreement.AllowOverrruns;
        		apiAgreement.ExpiredDays = agreement.ExpiredDays;
        		apiAgreement.Limit = agreement.Limit;
        		apiAgreement.ExpireWhenZero = agreement.ExpireWhenZero;
        		apiAgreement.ChargeToFirm = agreement.ChargeToFirm;
        		// EmployeeCompRate and EmployeeCompNotExceed convert to their own service enums,
        		// while the related CompHourlyRate and CompLimitAmount below are plain
        		// assignments.
        		if (agreement.EmployeeCompRate != null)
        		{
        			apiAgreement.EmployeeCompRate = GetEnumValue<AgreementApiService.EmployeeCompRate>(agreement.EmployeeCompRate.ToString());
        		}
        		if (agreement.EmployeeCompNotExceed != null)
        		{
        			apiAgreement.EmployeeCompNotExceed = GetEnumValue<AgreementApiService.EmployeeCompNotExceed>(agreement.EmployeeCompNotExceed.ToString());
        		}
        		apiAgreement.CompHourlyRate = agreement.CompHourlyRate;
        		apiAgreement.CompLimitAmount = agreement.CompLimitAmount;
        		apiAgreement.BillCycleId = agreement.BillCycleId;
        		apiAgreement.BillOneTimeFlag = agreement.BillOneTimeFlag;
        		apiAgreement.BillTermsId = agreement.BillTermsId;
        		// InvoicingCycle is converted by its text, whereas the nearby BillCycleId and
        		// BillTermsId are ids and go across as they are.
        		if (agreement.InvoicingCycle != null)
        		{
        			apiAgreement.InvoicingCycle = GetEnumValue<AgreementApiService.InvoicingCycle>(agreement.InvoicingCycle.ToString());
        		}
        		apiAgreement.BillToCompanyId = agreement.BillToCompanyId;
        		apiAgreement.BillToAddressId = agreement.BillToAddressId;
        		apiAgreement.BillAmount = agreement.BillAmount;
        		apiAgreement.Taxable = agreement.Taxable;
        		apiAgreement.ProrateFirstBill = agreement.ProrateFirstBill;
        		apiAgreement.BillStartDate = agreement.BillStartDate;
        		apiAgreement.TaxCodeId = agreement.TaxCodeId;
        		apiAgreement.RestrictDownPayment = agreement.RestrictDownPayment;
        		apiAgreement.InvoiceDescription = agreement.InvoiceDescription;
        		apiAgreement.TopComment = agreement.TopComment;
        		apiAgreement.BottomComment = agreement.BottomComment;
        		apiAgreement.WorkRoleId = agreement.WorkRoleId;
        		apiAgreement.WorkTypeId = agreement.WorkTypeId;
        		apiAgreement.ProjectTypeId = agreement.ProjectTypeId;
        		apiAgreement.InvoiceTemplateId = agreement.InvoiceTemplateId;
        		// BillTime, BillExpenses and BillProducts all convert to the single service enum
        		// BillableOptions, so the names in that one enum govern all three conversions.
        		if (agreement.BillTime != null)
        		{
        			apiAgreement.BillTime = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillTime.ToString());
        		}
        		if (agreement.BillExpenses != null)
        		{
        			apiAgreement.BillExpenses = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillExpenses.ToString());
        		}
        		if (agreement.BillProducts != null)
        		{
        			apiAgreement.BillProducts = GetEnumValue<AgreementApiService.BillableOptions>(agreement.BillProducts.ToString());
        		}
        		// The three Billable…Invoice members are assigned directly and separately from the
        		// BillTime, BillExpenses and BillProducts options above.
        		apiAgreement.BillableTimeInvoice = agreement.BillableTimeInvoice;
        		apiAgreement.BillableExpenseInvoice = agreement.BillableExpenseInvoice;
        		apiAgreement.BillableProductInvoice = agreement.BillableProductInvoice;
        		// UpdatedBy and LastUpdate are taken from the local object like any other member;
        		// this method does not stamp a new time or user.
        		apiAgreement.UpdatedBy = agreement.UpdatedBy;
        		apiAgreement.LastUpdate = agreement.LastUpdate;
        		return apiAgreement;
                }
        
    }
}
