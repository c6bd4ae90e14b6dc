/*
 * Converts opportunity records between the local DorteRen model classes and the classes of two
 * generated service namespaces, OpportunityApiService and OpportunityConversionApiService, with a
 * GetApi and a GetLocal method for each record type. Each method creates a fresh target object and
 * copies properties across by matching name. Nested records and list items are handed to the
 * helper for their own type, so the team mapping relies on the member and sales-team helpers, the
 * find-result mapping on the custom-field helper, and the forecast-revenue mapping on the
 * forecast-item and recurring-revenue helpers. These methods read no fields of the class, so they
 * can be called in any order. System.Linq is imported for the ToList calls that turn the
 * conversion service's arrays back into local lists.
 */
using System.Linq;

namespace DorteRen
{
    /// <summary>
    /// Translates each opportunity record type in both directions between the local DorteRen types
    /// and the generated web-service types. Every helper returns null for null input, and any list
    /// that is null or has no items stays unset (null) on the result rather than becoming an empty
    /// list.
    /// </summary>
    internal partial class MappingHelper
    {
        #region OpportunityApiService Type Helpers

        /// <summary>
        /// Builds a service-side ForecastDetail by copying the local record's fields by matching
        /// name, including the one-off cost and revenue, the recurring revenue, cost, cycle and
        /// date fields, and the two recurring totals. Nothing is computed or validated here, so a
        /// value that is out of range locally reaches the service unchanged.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.ForecastDetail GetApiForecastDetail(global::DorteRen.ForecastDetail forecastDetail, global::DorteRen.OpportunityApiService.ForecastDetail api2ForecastDetail)
        {
            // Returning before any object is created means a null detail gives null, not a
            // ForecastDetail whose fields all hold defaults.
            if (forecastDetail == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.ForecastDetail apiForecastDetail = new global::DorteRen.OpportunityApiService.ForecastDetail()
            {
                // Id and OpportunityId are copied like any other field, so the result points at
                // the same stored detail and opportunity as the input. This flat type holds both
                // the one-off forecast fields and the recurring ones, which ForecastRevenueInfo
                // keeps in two separate parts.
                Id = forecastDetail.Id,
                OpportunityId = forecastDetail.OpportunityId,
                ForecastType = forecastDetail.ForecastType,
                Cost = forecastDetail.Cost,
                Revenue = forecastDetail.Revenue,
                Included = forecastDetail.Included,
                Description = forecastDetail.Description,
                CycleBasis = forecastDetail.CycleBasis,
                BillCycle = forecastDetail.BillCycle,
                RecurringEndDate = forecastDetail.RecurringEndDate,
                RecurringStartDate = forecastDetail.RecurringStartDate,
                RecurringCost = forecastDetail.RecurringCost,
                RecurringRevenue = forecastDetail.RecurringRevenue,
                Linked = forecastDetail.Linked,
                QuoteNumber = forecastDetail.QuoteNumber,
                QuoteName = forecastDetail.QuoteName,
                Status = forecastDetail.Status,
                TotalRecurringRevenue = forecastDetail.TotalRecurringRevenue,
                TotalRecurringCost = forecastDetail.TotalRecurringCost
            };

            return apiForecastDetail;
        }

        /// <summary>
        /// Mirrors GetApiForecastDetail with the same field list, read from the service type and
        /// written to the local one. A field added to either ForecastDetail type must be added to
        /// both methods, or it is silently lost in one direction.
        /// </summary>
        internal global::DorteRen.ForecastDetail GetLocalForecastDetail(global::DorteRen.OpportunityApiService.ForecastDetail forecastDetail)
        {
            if (forecastDetail == null)
            {
                return null;
            }

            // The totals are copied as received from the service, not recomputed from
            // RecurringRevenue, RecurringCost or the date range.
            global::DorteRen.ForecastDetail localForecastDetail = new global::DorteRen.ForecastDetail()
            {
                Id = forecastDetail.Id,
                OpportunityId = forecastDetail.OpportunityId,
                ForecastType = forecastDetail.ForecastType,
                Cost = forecastDetail.Cost,
                Revenue = forecastDetail.Revenue,
                Included = forecastDetail.Included,
                Description = forecastDetail.Description,
                CycleBasis = forecastDetail.CycleBasis,
                BillCycle = forecastDetail.BillCycle,
                RecurringEndDate = forecastDetail.RecurringEndDate,
                RecurringStartDate = forecastDetail.RecurringStartDate,
                RecurringCost = forecastDetail.RecurringCost,
                RecurringRevenue = forecastDetail.RecurringRevenue,
                Linked = forecastDetail.Linked,
                QuoteNumber = forecastDetail.QuoteNumber,
                QuoteName = forecastDetail.QuoteName,
                Status = forecastDetail.Status,
                TotalRecurringRevenue = forecastDetail.TotalRecurringRevenue,
                TotalRecurringCost = forecastDetail.TotalRecurringCost
            };

            return localForecastDetail;
        }

        /// <summary>
        /// Copies the five custom-field properties. CustomValue is passed through untouched:
        /// FieldType and NumberOfDecimals travel alongside it but are not applied to it here, so no
        /// rounding or type check happens in this method.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.OpportunityCustomField GetApiOpportunityCustomField(global::DorteRen.OpportunityCustomField opportunityCustomField, global::DorteRen.OpportunityApiService.OpportunityCustomField api2OpportunityCustomField)
        {
            if (opportunityCustomField == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.OpportunityCustomField apiOpportunityCustomField = new global::DorteRen.OpportunityApiService.OpportunityCustomField()
            {
                Id = opportunityCustomField.Id,
                CustomField = opportunityCustomField.CustomField,
                FieldType = opportunityCustomField.FieldType,
                NumberOfDecimals = opportunityCustomField.NumberOfDecimals,
                CustomValue = opportunityCustomField.CustomValue
            };

            return apiOpportunityCustomField;
        }

        /// <summary>
        /// Mirrors GetApiOpportunityCustomField. The same five properties are copied back, so a
        /// custom field mapped out and back keeps its Id and value.
        /// </summary>
        internal global::DorteRen.OpportunityCustomField GetLocalOpportunityCustomField(global::DorteRen.OpportunityApiService.OpportunityCustomField opportunityCustomField)
        {
            if (opportunityCustomField == null)
            {
                return null;
            }

            global::DorteRen.OpportunityCustomField localOpportunityCustomField = new global::DorteRen.OpportunityCustomField()
            {
                Id = opportunityCustomField.Id,
                CustomField = opportunityCustomField.CustomField,
                FieldType = opportunityCustomField.FieldType,
                NumberOfDecimals = opportunityCustomField.NumberOfDecimals,
                CustomValue = opportunityCustomField.CustomValue
            };

            return localOpportunityCustomField;
        }

        /// <summary>
        /// Same shape as the opportunity custom field, but the types are distinct, so each needs
        /// its own pair of helpers and neither can stand in for the other. The value is copied
        /// without any formatting by NumberOfDecimals.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.UserDefinedCustomField GetApiUserDefinedCustomField(global::DorteRen.UserDefinedCustomField userDefinedCustomField, global::DorteRen.OpportunityApiService.UserDefinedCustomField api2UserDefinedCustomField)
        {
            if (userDefinedCustomField == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.UserDefinedCustomField apiUserDefinedCustomField = new global::DorteRen.OpportunityApiService.UserDefinedCustomField()
            {
                Id = userDefinedCustomField.Id,
                CustomField = userDefinedCustomField.CustomField,
                FieldType = userDefinedCustomField.FieldType,
                NumberOfDecimals = userDefinedCustomField.NumberOfDecimals,
                CustomValue = userDefinedCustomField.CustomValue
            };

            return apiUserDefinedCustomField;
        }

        /// <summary>
        /// Mirrors GetApiUserDefinedCustomField. Id, CustomField, FieldType, NumberOfDecimals and
        /// CustomValue are copied back one for one.
        /// </summary>
        internal global::DorteRen.UserDefinedCustomField GetLocalUserDefinedCustomField(global::DorteRen.OpportunityApiService.UserDefinedCustomField userDefinedCustomField)
        {
            if (userDefinedCustomField == null)
            {
                return null;
            }

            global::DorteRen.UserDefinedCustomField localUserDefinedCustomField = new global::DorteRen.UserDefinedCustomField()
            {
                Id = userDefinedCustomField.Id,
                CustomField = userDefinedCustomField.CustomField,
                FieldType = userDefinedCustomField.FieldType,
                NumberOfDecimals = userDefinedCustomField.NumberOfDecimals,
                CustomValue = userDefinedCustomField.CustomValue
            };

            return localUserDefinedCustomField;
        }

        /// <summary>
        /// Builds the service-side team from four optional parts: the primary rep, the secondary
        /// rep, the individual members and the sales teams. Each part is converted by the helper
        /// for its type, so a change to how a member or sales team maps belongs in those helpers,
        /// not here.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.OpportunityTeam GetApiOpportunityTeam(global::DorteRen.OpportunityTeam opportunityTeam, global::DorteRen.OpportunityApiService.OpportunityTeam api2OpportunityTeam)
        {
            if (opportunityTeam == null)
            {
                return null;
            }

            // Created with no initializer because each part is set only when the matching source
            // part is present.
            global::DorteRen.OpportunityApiService.OpportunityTeam apiOpportunityTeam = new global::DorteRen.OpportunityApiService.OpportunityTeam();
            // GetApiPrimarySalesRepMember would also return null for a null rep, so this check
            // only avoids the call and leaves the property at whatever the new object holds.
            if (opportunityTeam.PrimarySalesRep != null)
            {
                apiOpportunityTeam.PrimarySalesRep = GetApiPrimarySalesRepMember(opportunityTeam.PrimarySalesRep, new global::DorteRen.OpportunityApiService.PrimarySalesRepMember());
            }

            if (opportunityTeam.SecondarySalesRep != null)
            {
                apiOpportunityTeam.SecondarySalesRep = GetApiSecondarySalesRepMember(opportunityTeam.SecondarySalesRep, new global::DorteRen.OpportunityApiService.SecondarySalesRepMember());
            }

            // Items are added in source order with one result per source item, so positions match
            // between the two lists. A null item becomes a null entry, because
            // GetApiSalesIndividualMember returns null for it. For example, three members with the
            // second one null give a three-item list with null in the middle.
            if (opportunityTeam.SalesIndividualMembers != null && opportunityTeam.SalesIndividualMembers.Count > 0)
            {
                apiOpportunityTeam.SalesIndividualMembers = new System.Collections.Generic.List<global::DorteRen.OpportunityApiService.SalesIndividualMember>();
                foreach (global::DorteRen.SalesIndividualMember salesIndividualMember in opportunityTeam.SalesIndividualMembers)
                {
                    apiOpportunityTeam.SalesIndividualMembers.Add(GetApiSalesIndividualMember(salesIndividualMember, new global::DorteRen.OpportunityApiService.SalesIndividualMember()));
                }
            }

            // Sales teams are converted the same way as individual members: order is kept, and a
            // null team becomes a null entry through GetApiSalesTeam.
            if (opportunityTeam.SalesTeams != null && opportunityTeam.SalesTeams.Count > 0)
            {
                apiOpportunityTeam.SalesTeams = new System.Collections.Generic.List<global::DorteRen.OpportunityApiService.SalesTeam>();
                foreach (global::DorteRen.SalesTeam salesTeam in opportunityTeam.SalesTeams)
                {
                    apiOpportunityTeam.SalesTeams.Add(GetApiSalesTeam(salesTeam, new global::DorteRen.OpportunityApiService.SalesTeam()));
                }
            }

            return apiOpportunityTeam;
        }

        /// <summary>
        /// Mirrors GetApiOpportunityTeam, calling the GetLocal helper for each part. A team mapped
        /// out and back keeps its reps and the order of its member and team lists.
        /// </summary>
        internal global::DorteRen.OpportunityTeam GetLocalOpportunityTeam(global::DorteRen.OpportunityApiService.OpportunityTeam opportunityTeam)
        {
            if (opportunityTeam == null)
            {
                return null;
            }

            global::DorteRen.OpportunityTeam localOpportunityTeam = new global::DorteRen.OpportunityTeam();
            // The secondary rep is checked independently, so a team may come back with only one of
            // the two reps set.
            if (opportunityTeam.PrimarySalesRep != null)
            {
                localOpportunityTeam.PrimarySalesRep = GetLocalPrimarySalesRepMember(opportunityTeam.PrimarySalesRep);
            }
            if (opportunityTeam.SecondarySalesRep != null)
            {
                localOpportunityTeam.SecondarySalesRep = GetLocalSecondarySalesRepMember(opportunityTeam.SecondarySalesRep);
            }
            // The local list is sized only by what the service sent. Its items are added in order
            // through GetLocalSalesIndividualMember, which turns a null item into a null entry.
            if (opportunityTeam.SalesIndividualMembers != null && opportunityTeam.SalesIndividualMembers.Count > 0)
            {
                localOpportunityTeam.SalesIndividualMembers = new System.Collections.Generic.List<global::DorteRen.SalesIndividualMember>();
                foreach (global::DorteRen.OpportunityApiService.SalesIndividualMember salesIndividualMember in opportunityTeam.SalesIndividualMembers)
                {
                    localOpportunityTeam.SalesIndividualMembers.Add(GetLocalSalesIndividualMember(salesIndividualMember));
                }
            }
            // Sales teams follow the same rules as members: one entry per service item, order
            // kept, null items kept as null.
            if (opportunityTeam.SalesTeams != null && opportunityTeam.SalesTeams.Count > 0)
            {
                localOpportunityTeam.SalesTeams = new System.Collections.Generic.List<global::DorteRen.SalesTeam>();
                foreach (global::DorteRen.OpportunityApiService.SalesTeam salesTeam in opportunityTeam.SalesTeams)
                {
                    localOpportunityTeam.SalesTeams.Add(GetLocalSalesTeam(salesTeam));
                }
            }

            return localOpportunityTeam;
        }

        /// <summary>
        /// Copies the member identifier, split percentage and referral flag. The split is not
        /// checked here against the other members' splits or against any total, so a team whose
        /// percentages do not add up passes through unchanged.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.PrimarySalesRepMember GetApiPrimarySalesRepMember(global::DorteRen.PrimarySalesRepMember primarySalesRepMember, global::DorteRen.OpportunityApiService.PrimarySalesRepMember api2PrimarySalesRepMember)
        {
            if (primarySalesRepMember == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.PrimarySalesRepMember apiPrimarySalesRepMember = new global::DorteRen.OpportunityApiService.PrimarySalesRepMember()
            {
                MemberIdentifier = primarySalesRepMember.MemberIdentifier,
                SplitPercentage = primarySalesRepMember.SplitPercentage,
                ReferralFlag = primarySalesRepMember.ReferralFlag
            };

            return apiPrimarySalesRepMember;
        }

        /// <summary>
        /// Mirrors GetApiPrimarySalesRepMember with the same three fields.
        /// </summary>
        internal global::DorteRen.PrimarySalesRepMember GetLocalPrimarySalesRepMember(global::DorteRen.OpportunityApiService.PrimarySalesRepMember primarySalesRepMember)
        {
            if (primarySalesRepMember == null)
            {
                return null;
            }

            global::DorteRen.PrimarySalesRepMember localPrimarySalesRepMember = new global::DorteRen.PrimarySalesRepMember()
            {
                MemberIdentifier = primarySalesRepMember.MemberIdentifier,
                SplitPercentage = primarySalesRepMember.SplitPercentage,
                ReferralFlag = primarySalesRepMember.ReferralFlag
            };

            return localPrimarySalesRepMember;
        }

        /// <summary>
        /// The secondary rep carries the same three fields as the primary rep, but the types differ
        /// per role, so each role needs its own helper.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.SecondarySalesRepMember GetApiSecondarySalesRepMember(global::DorteRen.SecondarySalesRepMember secondarySalesRepMember, global::DorteRen.OpportunityApiService.SecondarySalesRepMember api2SecondarySalesRepMember)
        {
            if (secondarySalesRepMember == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.SecondarySalesRepMember apiSecondarySalesRepMember = new global::DorteRen.OpportunityApiService.SecondarySalesRepMember()
            {
                MemberIdentifier = secondarySalesRepMember.MemberIdentifier,
                SplitPercentage = secondarySalesRepMember.SplitPercentage,
                ReferralFlag = secondarySalesRepMember.ReferralFlag
            };

            return apiSecondarySalesRepMember;
        }

        /// <summary>
        /// Mirrors GetApiSecondarySalesRepMember. MemberIdentifier, SplitPercentage and
        /// ReferralFlag are copied back.
        /// </summary>
        internal global::DorteRen.SecondarySalesRepMember GetLocalSecondarySalesRepMember(global::DorteRen.OpportunityApiService.SecondarySalesRepMember secondarySalesRepMember)
        {
            if (secondarySalesRepMember == null)
            {
                return null;
            }

            global::DorteRen.SecondarySalesRepMember localSecondarySalesRepMember = new global::DorteRen.SecondarySalesRepMember()
            {
                MemberIdentifier = secondarySalesRepMember.MemberIdentifier,
                SplitPercentage = secondarySalesRepMember.SplitPercentage,
                ReferralFlag = secondarySalesRepMember.ReferralFlag
            };

            return localSecondarySalesRepMember;
        }

        /// <summary>
        /// Used once for each item of a team's individual-member list. The three fields match the
        /// rep types, so the split percentage is copied as-is here as well.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.SalesIndividualMember GetApiSalesIndividualMember(global::DorteRen.SalesIndividualMember salesIndividualMember, global::DorteRen.OpportunityApiService.SalesIndividualMember api2SalesIndividualMember)
        {
            if (salesIndividualMember == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.SalesIndividualMember apiSalesIndividualMember = new global::DorteRen.OpportunityApiService.SalesIndividualMember()
            {
                MemberIdentifier = salesIndividualMember.MemberIdentifier,
                SplitPercentage = salesIndividualMember.SplitPercentage,
                ReferralFlag = salesIndividualMember.ReferralFlag
            };

            return apiSalesIndividualMember;
        }

        /// <summary>
        /// Mirrors GetApiSalesIndividualMember and is called once for each item of the service
        /// team's member list.
        /// </summary>
        internal global::DorteRen.SalesIndividualMember GetLocalSalesIndividualMember(global::DorteRen.OpportunityApiService.SalesIndividualMember salesIndividualMember)
        {
            if (salesIndividualMember == null)
            {
                return null;
            }

            global::DorteRen.SalesIndividualMember localSalesIndividualMember = new global::DorteRen.SalesIndividualMember()
            {
                MemberIdentifier = salesIndividualMember.MemberIdentifier,
                SplitPercentage = salesIndividualMember.SplitPercentage,
                ReferralFlag = salesIndividualMember.ReferralFlag
            };

            return localSalesIndividualMember;
        }

        /// <summary>
        /// A sales team carries only an identifier and the referral flag. Unlike the member types
        /// it has no split percentage, so none is copied.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.SalesTeam GetApiSalesTeam(global::DorteRen.SalesTeam salesTeam, global::DorteRen.OpportunityApiService.SalesTeam api2SalesTeam)
        {
            if (salesTeam == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.SalesTeam apiSalesTeam = new global::DorteRen.OpportunityApiService.SalesTeam()
            {
                SalesTeamIdentifier = salesTeam.SalesTeamIdentifier,
                ReferralFlag = salesTeam.ReferralFlag
            };

            return apiSalesTeam;
        }

        /// <summary>
        /// Mirrors GetApiSalesTeam with the same two fields.
        /// </summary>
        internal global::DorteRen.SalesTeam GetLocalSalesTeam(global::DorteRen.OpportunityApiService.SalesTeam salesTeam)
        {
            if (salesTeam == null)
            {
                return null;
            }

            global::DorteRen.SalesTeam localSalesTeam = new global::DorteRen.SalesTeam()
            {
                SalesTeamIdentifier = salesTeam.SalesTeamIdentifier,
                ReferralFlag = salesTeam.ReferralFlag
            };

            return localSalesTeam;
        }

        /// <summary>
        /// Copies a flat search-result row field by field. Names and their ids (CompanyName and
        /// CompanyId, Status and StatusId, Type and TypeId) are copied independently, so nothing
        /// here keeps a name matched to its id.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.OpportunityFindResult GetApiOpportunityFindResult(global::DorteRen.OpportunityFindResult opportunityFindResult, global::DorteRen.OpportunityApiService.OpportunityFindResult api2OpportunityFindResult)
        {
            if (opportunityFindResult == null)
            {
                return null;
            }

            // Plain assignments are used instead of an initializer. The custom-field list is set
            // afterwards and only when it has items.
            global::DorteRen.OpportunityApiService.OpportunityFindResult apiOpportunityFindResult = new global::DorteRen.OpportunityApiService.OpportunityFindResult();
            apiOpportunityFindResult.Id = opportunityFindResult.Id;
            apiOpportunityFindResult.CompanyName = opportunityFindResult.CompanyName;
            apiOpportunityFindResult.CompanyPhone = opportunityFindResult.CompanyPhone;
            apiOpportunityFindResult.ContactName = opportunityFindResult.ContactName;
            apiOpportunityFindResult.OpportunityName = opportunityFindResult.OpportunityName;
            apiOpportunityFindResult.Rating = opportunityFindResult.Rating;
            apiOpportunityFindResult.StageName = opportunityFindResult.StageName;
            apiOpportunityFindResult.Type = opportunityFindResult.Type;
            apiOpportunityFindResult.Status = opportunityFindResult.Status;
            // Closed, Won and Lost are copied separately, and no rule between them is enforced
            // here.
            apiOpportunityFindResult.Closed = opportunityFindResult.Closed;
            apiOpportunityFindResult.Won = opportunityFindResult.Won;
            apiOpportunityFindResult.Lost = opportunityFindResult.Lost;
            apiOpportunityFindResult.CloseProbability = opportunityFindResult.CloseProbability;
            apiOpportunityFindResult.ExpectedCloseDate = opportunityFindResult.ExpectedCloseDate;
            // Here the sales reps are assigned directly, unlike in the team mapping, where reps
            // are member records converted by their own helpers.
            apiOpportunityFindResult.PrimarySalesRep = opportunityFindResult.PrimarySalesRep;
            apiOpportunityFindResult.SecondarySalesRep = opportunityFindResult.SecondarySalesRep;
            apiOpportunityFindResult.MarketingCampaignName = opportunityFindResult.MarketingCampaignName;
            apiOpportunityFindResult.Location = opportunityFindResult.Location;
            apiOpportunityFindResult.BusinessUnit = opportunityFindResult.BusinessUnit;
            apiOpportunityFindResult.Age = opportunityFindResult.Age;
            // The totals and the per-category amounts are copied, not recalculated from one
            // another, so whatever sums the source held reach the result unchanged.
            apiOpportunityFindResult.EstimatedTotal = opportunityFindResult.EstimatedTotal;
            apiOpportunityFindResult.RecurringTotal = opportunityFindResult.RecurringTotal;
            apiOpportunityFindResult.WonAmount = opportunityFindResult.WonAmount;
            apiOpportunityFindResult.LostAmount = opportunityFindResult.LostAmount;
            apiOpportunityFindResult.OpenAmount = opportunityFindResult.OpenAmount;
            apiOpportunityFindResult.Margin = opportunityFindResult.Margin;
            apiOpportunityFindResult.AgreementAmount = opportunityFindResult.AgreementAmount;
            apiOpportunityFindResult.ProductAmount = opportunityFindResult.ProductAmount;
            apiOpportunityFindResult.ServiceAmount = opportunityFindResult.ServiceAmount;
            apiOpportunityFindResult.Other1Amount = opportunityFindResult.Other1Amount;
            apiOpportunityFindResult.Other2Amount = opportunityFindResult.Other2Amount;
            apiOpportunityFindResult.CustomerPO = opportunityFindResult.CustomerPO;
            apiOpportunityFindResult.LastUpdated = opportunityFindResult.LastUpdated;
            apiOpportunityFindResult.UpdatedBy = opportunityFindResult.UpdatedBy;
            apiOpportunityFindResult.CompanyId = opportunityFindResult.CompanyId;
            apiOpportunityFindResult.ContactId = opportunityFindResult.ContactId;
            apiOpportunityFindResult.StatusId = opportunityFindResult.StatusId;
            apiOpportunityFindResult.TypeId = opportunityFindResult.TypeId;
            // Each custom field goes through GetApiOpportunityCustomField in order. A null entry
            // stays null, so the result list has the same length as the source list.
            if (opportunityFindResult.OpportunityCustomFields != null && opportunityFindResult.OpportunityCustomFields.Count > 0)
            {
                apiOpportunityFindResult.OpportunityCustomFields = new System.Collections.Generic.List<global::DorteRen.OpportunityApiService.OpportunityCustomField>();
                foreach (global::DorteRen.OpportunityCustomField opportunityCustomField in opportunityFindResult.OpportunityCustomFields)
                {
                    apiOpportunityFindResult.OpportunityCustomFields.Add(GetApiOpportunityCustomField(opportunityCustomField, new global::DorteRen.OpportunityApiService.OpportunityCustomField()));
                }
            }

            return apiOpportunityFindResult;
        }

        /// <summary>
        /// Mirrors GetApiOpportunityFindResult with the same scalar fields in the same order, then
        /// converts the custom fields through GetLocalOpportunityCustomField.
        /// </summary>
        internal global::DorteRen.OpportunityFindResult GetLocalOpportunityFindResult(global::DorteRen.OpportunityApiService.OpportunityFindResult opportunityFindResult)
        {
            if (opportunityFindResult == null)
            {
                return null;
            }

            global::DorteRen.OpportunityFindResult localOpportunityFindResult = new global::DorteRen.OpportunityFindResult();
            localOpportunityFindResult.Id = opportunityFindResult.Id;
            localOpportunityFindResult.CompanyName = opportunityFindResult.CompanyName;
            localOpportunityFindResult.CompanyPhone = opportunityFindResult.CompanyPhone;
            localOpportunityFindResult.ContactName = opportunityFindResult.ContactName;
            localOpportunityFindResult.OpportunityName = opportunityFindResult.OpportunityName;
            localOpportunityFindResult.Rating = opportunityFindResult.Rating;
            localOpportunityFindResult.StageName = opportunityFindResult.StageName;
            localOpportunityFindResult.Type = opportunityFindResult.Type;
            localOpportunityFindResult.Status = opportunityFindResult.Status;
            localOpportunityFindResult.Closed = opportunityFindResult.Closed;
            localOpportunityFindResult.Won = opportunityFindResult.Won;
            localOpportunityFindResult.Lost = opportunityFindResult.Lost;
            localOpportunityFindResult.CloseProbability = opportunityFindResult.CloseProbability;
            localOpportunityFindResult.ExpectedCloseDate = opportunityFindResult.ExpectedCloseDate;
            localOpportunityFindResult.PrimarySalesRep = opportunityFindResult.PrimarySalesRep;
            localOpportunityFindResult.SecondarySalesRep = opportunityFindResult.SecondarySalesRep;
            localOpportunityFindResult.MarketingCampaignName = opportunityFindResult.MarketingCampaignName;
            localOpportunityFindResult.Location = opportunityFindResult.Location;
            localOpportunityFindResult.BusinessUnit = opportunityFindResult.BusinessUnit;
            localOpportunityFindResult.Age = opportunityFindResult.Age;
            localOpportunityFindResult.EstimatedTotal = opportunityFindResult.EstimatedTotal;
            localOpportunityFindResult.RecurringTotal = opportunityFindResult.RecurringTotal;
            localOpportunityFindResult.WonAmount = opportunityFindResult.WonAmount;
            localOpportunityFindResult.LostAmount = opportunityFindResult.LostAmount;
            localOpportunityFindResult.OpenAmount = opportunityFindResult.OpenAmount;
            localOpportunityFindResult.Margin = opportunityFindResult.Margin;
            localOpportunityFindResult.AgreementAmount = opportunityFindResult.AgreementAmount;
            localOpportunityFindResult.ProductAmount = opportunityFindResult.ProductAmount;
            localOpportunityFindResult.ServiceAmount = opportunityFindResult.ServiceAmount;
            localOpportunityFindResult.Other1Amount = opportunityFindResult.Other1Amount;
            localOpportunityFindResult.Other2Amount = opportunityFindResult.Other2Amount;
            localOpportunityFindResult.CustomerPO = opportunityFindResult.CustomerPO;
            localOpportunityFindResult.LastUpdated = opportunityFindResult.LastUpdated;
            localOpportunityFindResult.UpdatedBy = opportunityFindResult.UpdatedBy;
            localOpportunityFindResult.CompanyId = opportunityFindResult.CompanyId;
            localOpportunityFindResult.ContactId = opportunityFindResult.ContactId;
            localOpportunityFindResult.StatusId = opportunityFindResult.StatusId;
            localOpportunityFindResult.TypeId = opportunityFindResult.TypeId;
            // The service list is converted item by item in order. A zero-length list leaves the
            // local property unset, just as a null one does.
            if (opportunityFindResult.OpportunityCustomFields != null && opportunityFindResult.OpportunityCustomFields.Count > 0)
            {
                localOpportunityFindResult.OpportunityCustomFields = new System.Collections.Generic.List<global::DorteRen.OpportunityCustomField>();
                foreach (global::DorteRen.OpportunityApiService.OpportunityCustomField opportunityCustomField in opportunityFindResult.OpportunityCustomFields)
                {
                    localOpportunityFindResult.OpportunityCustomFields.Add(GetLocalOpportunityCustomField(opportunityCustomField));
                }
            }

            return localOpportunityFindResult;
        }

        /// <summary>
        /// Copies Id and OpportunityId, then converts the one-off forecast part and the recurring
        /// part separately. Either part may be missing; the result then holds only the part that
        /// was present, and the other stays unset.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.ForecastRevenueInfo GetApiForecastRevenueInfo(global::DorteRen.ForecastRevenueInfo forecastRevenueInfo, global::DorteRen.OpportunityApiService.ForecastRevenueInfo api2ForecastRevenueInfo)
        {
            if (forecastRevenueInfo == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.ForecastRevenueInfo apiForecastRevenueInfo = new global::DorteRen.OpportunityApiService.ForecastRevenueInfo();
            apiForecastRevenueInfo.Id = forecastRevenueInfo.Id;
            apiForecastRevenueInfo.OpportunityId = forecastRevenueInfo.OpportunityId;
            // The recurring part below is checked independently, so a revenue info with only
            // recurring data still converts.
            if (forecastRevenueInfo.ForecastItem != null)
            {
                apiForecastRevenueInfo.ForecastItem = GetApiForecastItem(forecastRevenueInfo.ForecastItem, new global::DorteRen.OpportunityApiService.ForecastItem());
            }

            if (forecastRevenueInfo.RecurringRevenueItem != null)
            {
                apiForecastRevenueInfo.RecurringRevenueItem = GetApiRecurringRevenueItem(forecastRevenueInfo.RecurringRevenueItem, new global::DorteRen.OpportunityApiService.RecurringRevenueItem());
            }

            return apiForecastRevenueInfo;
        }

        /// <summary>
        /// Mirrors GetApiForecastRevenueInfo, using GetLocalForecastItem and
        /// GetLocalRecurringRevenueItem for the two parts.
        /// </summary>
        internal global::DorteRen.ForecastRevenueInfo GetLocalForecastRevenueInfo(global::DorteRen.OpportunityApiService.ForecastRevenueInfo forecastRevenueInfo)
        {
            if (forecastRevenueInfo == null)
            {
                return null;
            }

            global::DorteRen.ForecastRevenueInfo localForecastRevenueInfo = new global::DorteRen.ForecastRevenueInfo();
            localForecastRevenueInfo.Id = forecastRevenueInfo.Id;
            localForecastRevenueInfo.OpportunityId = forecastRevenueInfo.OpportunityId;
            if (forecastRevenueInfo.ForecastItem != null)
            {
                localForecastRevenueInfo.ForecastItem = GetLocalForecastItem(forecastRevenueInfo.ForecastItem);
            }

            if (forecastRevenueInfo.RecurringRevenueItem != null)
            {
                localForecastRevenueInfo.RecurringRevenueItem = GetLocalRecurringRevenueItem(forecastRevenueInfo.RecurringRevenueItem);
            }

            return localForecastRevenueInfo;
        }

        /// <summary>
        /// Carries the non-recurring fields of a forecast line: the same names as in
        /// ForecastDetail, without the ids, the recurring fields and the totals. No field is
        /// derived from another.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.ForecastItem GetApiForecastItem(global::DorteRen.ForecastItem forecastItem, global::DorteRen.OpportunityApiService.ForecastItem api2ForecastItem)
        {
            if (forecastItem == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.ForecastItem apiForecastItem = new global::DorteRen.OpportunityApiService.ForecastItem()
            {
                ForecastType = forecastItem.ForecastType,
                Cost = forecastItem.Cost,
                Revenue = forecastItem.Revenue,
                Included = forecastItem.Included,
                Description = forecastItem.Description,
                Linked = forecastItem.Linked,
                QuoteNumber = forecastItem.QuoteNumber,
                QuoteName = forecastItem.QuoteName,
                Status = forecastItem.Status
            };

            return apiForecastItem;
        }

        /// <summary>
        /// Mirrors GetApiForecastItem with the same nine fields.
        /// </summary>
        internal global::DorteRen.ForecastItem GetLocalForecastItem(global::DorteRen.OpportunityApiService.ForecastItem forecastItem)
        {
            if (forecastItem == null)
            {
                return null;
            }

            global::DorteRen.ForecastItem localForecastItem = new global::DorteRen.ForecastItem()
            {
                ForecastType = forecastItem.ForecastType,
                Cost = forecastItem.Cost,
                Revenue = forecastItem.Revenue,
                Included = forecastItem.Included,
                Description = forecastItem.Description,
                Linked = forecastItem.Linked,
                QuoteNumber = forecastItem.QuoteNumber,
                QuoteName = forecastItem.QuoteName,
                Status = forecastItem.Status
            };

            return localForecastItem;
        }

        /// <summary>
        /// Copies the recurring revenue, cost, cycle basis, bill cycle and date range. The start
        /// date is not checked to fall before the end date.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.RecurringRevenueItem GetApiRecurringRevenueItem(global::DorteRen.RecurringRevenueItem recurringRevenueItem, global::DorteRen.OpportunityApiService.RecurringRevenueItem api2RecurringRevenueItem)
        {
            if (recurringRevenueItem == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.RecurringRevenueItem apiRecurringRevenueItem = new global::DorteRen.OpportunityApiService.RecurringRevenueItem()
            {
                RecurringRevenue = recurringRevenueItem.RecurringRevenue,
                RecurringCost = recurringRevenueItem.RecurringCost,
                CycleBasis = recurringRevenueItem.CycleBasis,
                BillCycle = recurringRevenueItem.BillCycle,
                RecurringEndDate = recurringRevenueItem.RecurringEndDate,
                RecurringStartDate = recurringRevenueItem.RecurringStartDate
            };

            return apiRecurringRevenueItem;
        }

        /// <summary>
        /// Mirrors GetApiRecurringRevenueItem with the same six fields.
        /// </summary>
        internal global::DorteRen.RecurringRevenueItem GetLocalRecurringRevenueItem(global::DorteRen.OpportunityApiService.RecurringRevenueItem recurringRevenueItem)
        {
            if (recurringRevenueItem == null)
            {
                return null;
            }

            global::DorteRen.RecurringRevenueItem localRecurringRevenueItem = new global::DorteRen.RecurringRevenueItem()
            {
                RecurringRevenue = recurringRevenueItem.RecurringRevenue,
                RecurringCost = recurringRevenueItem.RecurringCost,
                CycleBasis = recurringRevenueItem.CycleBasis,
                BillCycle = recurringRevenueItem.BillCycle,
                RecurringEndDate = recurringRevenueItem.RecurringEndDate,
                RecurringStartDate = recurringRevenueItem.RecurringStartDate
            };

            return localRecurringRevenueItem;
        }

        /// <summary>
        /// Copies the document's metadata and its Content in one step. The location fields
        /// (FileName, ServerFileName, Path) and the IsLink, IsImage and IsPublic flags are copied
        /// without checking that they agree, for example that a link has no file content.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.DocumentInfo GetApiDocumentInfo(global::DorteRen.DocumentInfo documentInfo, global::DorteRen.OpportunityApiService.DocumentInfo api2DocumentInfo)
        {
            if (documentInfo == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.DocumentInfo apiDocumentInfo = new global::DorteRen.OpportunityApiService.DocumentInfo()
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
                Content = documentInfo.Content
            };

            return apiDocumentInfo;
        }

        /// <summary>
        /// Mirrors GetApiDocumentInfo with the same twelve fields. A document mapped out and back
        /// keeps its flags and content.
        /// </summary>
        internal global::DorteRen.DocumentInfo GetLocalDocumentInfo(global::DorteRen.OpportunityApiService.DocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                return null;
            }

            global::DorteRen.DocumentInfo localDocumentInfo = new global::DorteRen.DocumentInfo()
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
                Content = documentInfo.Content
            };

            return localDocumentInfo;
        }

        /// <summary>
        /// A smaller document shape with only a file name, the isLink flag and the content. It has
        /// no id, title or owner, so none is carried.
        /// </summary>
        internal global::DorteRen.OpportunityApiService.OppDocumentInfo GetApiOppDocumentInfo(global::DorteRen.OppDocumentInfo oppDocumentInfo, global::DorteRen.OpportunityApiService.OppDocumentInfo api2OppDocumentInfo)
        {
            if (oppDocumentInfo == null)
            {
                return null;
            }

            global::DorteRen.OpportunityApiService.OppDocumentInfo apiOppDocumentInfo = new global::DorteRen.OpportunityApiService.OppDocumentInfo()
            {
                FileName = oppDocumentInfo.FileName,
                isLink = oppDocumentInfo.isLink,
                Content = oppDocumentInfo.Content
            };

            return apiOppDocumentInfo;
        }

        /// <summary>
        /// Mirrors GetApiOppDocumentInfo with the same three fields.
        /// </summary>
        internal global::DorteRen.OppDocumentInfo GetLocalOppDocumentInfo(global::DorteRen.OpportunityApiService.OppDocumentInfo oppDocumentInfo)
        {
            if (oppDocumentInfo == null)
            {
                return null;
            }

            global::DorteRen.OppDocumentInfo localOppDocumentInfo = new global::DorteRen.OppDocumentInfo()
            {
                FileName = oppDocumentInfo.FileName,
                isLink = oppDocumentInfo.isLink,
                Content = oppDocumentInfo.Content
            };

            return localOppDocumentInfo;
        }

        #endregion

        #region OpportunityConversionApiService Type Helpers

        /// <summary>
        /// Builds the request that turns an opportunity into a project. The ids, description,
        /// manager and estimated dates are copied directly, and each of the notes, documents and
        /// products selections is copied into an array next to its IncludeAll flag. The flag and
        /// its list are copied independently, so both may be set at once.
        /// </summary>
        internal global::DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion GetApiOpportunityToProjectConversion(global::DorteRen.OpportunityToProjectConversion opportunityToProjectConversion, global::DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion api2OpportunityToProjectConversion)
        {
            if (opportunityToProjectConversion == null)
            {
                return null;
            }

            global::DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion apiOpportunityToProjectConversion = new global::DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion();
            apiOpportunityToProjectConversion.OpportunityId = opportunityToProjectConversion.OpportunityId;
            apiOpportunityToProjectConversion.ProjectId = opportunityToProjectConversion.ProjectId;
            apiOpportunityToProjectConversion.LocationId = opportunityToProjectConversion.LocationId;
            apiOpportunityToProjectConversion.BusinessUnitId = opportunityToProjectConversion.BusinessUnitId;
            apiOpportunityToProjectConversion.ProjectBoardId = opportunityToProjectConversion.ProjectBoardId;
            apiOpportunityToProjectConversion.StatusId = opportunityToProjectConversion.StatusId;
            apiOpportunityToProjectConversion.Description = opportunityToProjectConversion.Description;
            apiOpportunityToProjectConversion.ProjectManager = opportunityToProjectConversion.ProjectManager;
            apiOpportunityToProjectConversion.EstStartDate = opportunityToProjectConversion.EstStartDate;
            apiOpportunityToProjectConversion.EstEndDate = opportunityToProjectConversion.EstEndDate;
            apiOpportunityToProjectConversion.IncludeAllNotes = opportunityToProjectConversion.IncludeAllNotes;
            // The array is sized to the list's Count and filled by index, so order is kept: notes
            // 12, 40 and 7 become an int array of length 3 holding 12, 40 and 7. An empty list
            // leaves the property null, not a zero-length array.
            if (opportunityToProjectConversion.IncludedNotes != null && opportunityToProjectConversion.IncludedNotes.Count > 0)
            {
                apiOpportunityToProjectConversion.IncludedNotes = new int[opportunityToProjectConversion.IncludedNotes.Count];
                for (int i = 0; i < opportunityToProjectConversion.IncludedNotes.Count; i++)
                {
                    apiOpportunityToProjectConversion.IncludedNotes[i] = opportunityToProjectConversion.IncludedNotes[i];
                }
            }
            apiOpportunityToProjectConversion.IncludeAllDocs = opportunityToProjectConversion.IncludeAllDocs;
            if (opportunityToProjectConversion.IncludedDocs != null && opportunityToProjectConversion.IncludedDocs.Count > 0)
            {
                // Document ids go into an int? array rather than an int array, so null entries in
                // the local list are kept as nulls.
                apiOpportunityToProjectConversion.IncludedDocs = new int?[opportunityToProjectConversion.IncludedDocs.Count];
                for (int i = 0; i < opportunityToProjectConversion.IncludedDocs.Count; i++)
                {
                    apiOpportunityToProjectConversion.IncludedDocs[i] = opportunityToProjectConversion.IncludedDocs[i];
                }
            }
            apiOpportunityToProjectConversion.IncludeAllProducts = opportunityToProjectConversion.IncludeAllProducts;
            // Products use the same index copy as notes, into a plain int array sized to the
            // list's Count.
            if (opportunityToProjectConversion.IncludedProducts != null && opportunityToProjectConversion.IncludedProducts.Count > 0)
            {
                apiOpportunityToProjectConversion.IncludedProducts = new int[opportunityToProjectConversion.IncludedProducts.Count];
                for (int i = 0; i < opportunityToProjectConversion.IncludedProducts.Count; i++)
                {
                    apiOpportunityToProjectConversion.IncludedProducts[i] = opportunityToProjectConversion.IncludedProducts[i];
                }
            }

            return apiOpportunityToProjectConversion;
        }

        /// <summary>
        /// Mirrors GetApiOpportunityToProjectConversion. Each selection array is turned back into a
        /// list with ToList, which keeps element order.
        /// </summary>
        internal global::DorteRen.OpportunityToProjectConversion GetLocalOpportunityToProjectConversion(global::DorteRen.OpportunityConversionApiService.OpportunityToProjectConversion opportunityToProjectConversion)
        {
            if (opportunityToProjectConversion == null)
            {
                return null;
            }

            global::DorteRen.OpportunityToProjectConversion localOpportunityToProjectConversion = new global::DorteRen.OpportunityToProjectConversion();
            localOpportunityToProjectConversion.OpportunityId = opportunityToProjectConversion.OpportunityId;
            localOpportunityToProjectConversion.ProjectId = opportunityToProjectConversion.ProjectId;
            localOpportunityToProjectConversion.LocationId = opportunityToProjectConversion.LocationId;
            localOpportunityToProjectConversion.BusinessUnitId = opportunityToProjectConversion.BusinessUnitId;
            localOpportunityToProjectConversion.ProjectBoardId = opportunityToProjectConversion.ProjectBoardId;
            localOpportunityToProjectConversion.StatusId = opportunityToProjectConversion.StatusId;
            localOpportunityToProjectConversion.Description = opportunityToProjectConversion.Description;
            localOpportunityToProjectConversion.ProjectManager = opportunityToProjectConversion.ProjectManager;
            localOpportunityToProjectConversion.EstStartDate = opportunityToProjectConversion.EstStartDate;
            localOpportunityToProjectConversion.EstEndDate = opportunityToProjectConversion.EstEndDate;
            localOpportunityToProjectConversion.IncludeAllNotes = opportunityToProjectConversion.IncludeAllNotes;
            // Length is used because the service side holds arrays. A zero-length array leaves the
            // local list unset instead of creating an empty list.
            if (opportunityToProjectConversion.IncludedNotes != null && opportunityToProjectConversion.IncludedNotes.Length > 0)
            {
                localOpportunityToProjectConversion.IncludedNotes = opportunityToProjectConversion.IncludedNotes.ToList();
            }
            localOpportunityToProjectConversion.IncludeAllDocs = opportunityToProjectConversion.IncludeAllDocs;
            // ToList on the int? array gives a list that keeps any null document entries.
            if (opportunityToProjectConversion.IncludedDocs != null && opportunityToProjectConversion.IncludedDocs.Length > 0)
            {
                localOpportunityToProjectConversion.IncludedDocs = opportunityToProjectConversion.IncludedDocs.ToList();
            }
            localOpportunityToProjectConversion.IncludeAllProducts = opportunityToProjectConversion.IncludeAllProducts;
            // Products are converted the same way as notes: a non-empty array becomes a list in
            // the same order.
            if (opportunityToProjectConversion.IncludedProducts != null && opportunityToProjectConversion.IncludedProducts.Length > 0)
            {
                localOpportunityToProjectConversion.IncludedProducts = opportunityToProjectConversion.IncludedProducts.ToList();
            }

            return localOpportunityToProjectConversion;
        }

        #endregion
    }
}
