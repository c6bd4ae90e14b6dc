/*
 * Converts objects between the program's own model types and the matching types of three service
 * namespaces: reporting, scheduling and service ticket. Each GetApi method takes a local object
 * and builds a new service-side object, and each GetLocal method does the reverse. Both kinds
 * return null when handed null instead of throwing. Properties are assigned one by one under the
 * same name on both sides; only a field value's Type and a ticket's SubBillingMethod are
 * converted, by passing their text form to GetEnumValue. The two ServiceTicket methods also walk
 * the ticket's child collections and call the per-item mappers for configurations, notes, tasks
 * and documents; each method works only from its argument, so the calls need no particular order.
 */
namespace DorteRen
{
    partial class MappingHelper
    {
        #region IReportingApiService

        /// <summary>
        /// Maps a reporting-service field value into the local FieldValue. Name, IsNullable and
        /// Value are copied directly and Type is converted; no other property is set, so anything
        /// else on the local type stays as its constructor leaves it.
        /// </summary>
        internal FieldValue GetLocalFieldValue(DorteRen.ReportingApiService.FieldValue fieldValue)
        {
            // The check has to come first because every assignment below reads a property of the
            // argument, so a null argument would otherwise throw a NullReferenceException.
            if (fieldValue == null)
            {
                // A missing value stays missing after mapping; callers get null back rather than
                // an empty FieldValue and must test for it.
                return null;
            }
            else
            {
                // Type is turned into text with ToString and that text is handed to GetEnumValue
                // for FindConditionsType, so the two sides are matched through the text form, not
                // through the underlying number. For example, a source Type whose text is the name
                // of a FindConditionsType member yields that member, whatever integer either enum
                // gives it.
                return new FieldValue()
                {
                    Name = fieldValue.Name,
                    Type = GetEnumValue<FindConditionsType>(fieldValue.Type.ToString()),
                    IsNullable = fieldValue.IsNullable,
                    Value = fieldValue.Value
                };
            }
        }

        #endregion IReportingApiService

        #region ISchedulingApiService

        /// <summary>
        /// Builds a scheduling-service ticket schedule entry from the local one by copying 19
        /// properties under the same names, with no conversion. Any other property on the new
        /// object stays as its constructor leaves it. The copied set includes AddMemberToProject
        /// and ProjectRoleId, which the misc entry mapping below does not have.
        /// </summary>
        internal DorteRen.SchedulingApiService.TicketScheduleEntry GetApiTicketScheduleEntry(TicketScheduleEntry ticketScheduleEntry, DorteRen.SchedulingApiService.TicketScheduleEntry api2TicketScheduleEntry)
        {
            // Null input returns null at once, before any property of the argument is read, so a
            // null entry in a caller's list maps to a null entry.
            if (ticketScheduleEntry == null)
            {
                return null;
            }
            else
            {
                // The result is a new object filled by one initializer, so it is a separate
                // instance from the argument; where a copied property holds a reference type, both
                // objects then point at the same instance of that value.
                return new DorteRen.SchedulingApiService.TicketScheduleEntry()
                {
                    Id = ticketScheduleEntry.Id,
                    TicketId = ticketScheduleEntry.TicketId,
                    MemberId = ticketScheduleEntry.MemberId,
                    MemberIdentifier = ticketScheduleEntry.MemberIdentifier,
                    ScheduleLocationId = ticketScheduleEntry.ScheduleLocationId,
                    DateStart = ticketScheduleEntry.DateStart,
                    DateEnd = ticketScheduleEntry.DateEnd,
                    ReminderTimeId = ticketScheduleEntry.ReminderTimeId,
                    ScheduleStatusId = ticketScheduleEntry.ScheduleStatusId,
                    ScheduleTypeId = ticketScheduleEntry.ScheduleTypeId,
                    SpanId = ticketScheduleEntry.SpanId,
                    Done = ticketScheduleEntry.Done,
                    Acknowledged = ticketScheduleEntry.Acknowledged,
                    AllowScheduleConflicts = ticketScheduleEntry.AllowScheduleConflicts,
                    AddMemberToProject = ticketScheduleEntry.AddMemberToProject,
                    ProjectRoleId = ticketScheduleEntry.ProjectRoleId,
                    UpdatedBy = ticketScheduleEntry.UpdatedBy,
                    LastUpdated = ticketScheduleEntry.LastUpdated,
                    ClosedDate = ticketScheduleEntry.ClosedDate
                };
            }
        }

        /// <summary>
        /// Inverse of GetApiTicketScheduleEntry over the same 19 properties, so mapping a local
        /// entry out and back reproduces those values. For example, an entry with Id 5, TicketId 12
        /// and Done true comes back with Id 5, TicketId 12 and Done true.
        /// </summary>
        internal TicketScheduleEntry GetLocalTicketScheduleEntry(DorteRen.SchedulingApiService.TicketScheduleEntry ticketScheduleEntry)
        {
            // Same null rule as the outbound mapping, so a null service entry gives a null local
            // entry rather than an empty one.
            if (ticketScheduleEntry == null)
            {
                return null;
            }
            else
            {
                // The property list here has to match the outbound one; a property added to only
                // one of the two is lost on a round trip.
                return new TicketScheduleEntry()
                {
                    Id = ticketScheduleEntry.Id,
                    TicketId = ticketScheduleEntry.TicketId,
                    MemberId = ticketScheduleEntry.MemberId,
                    MemberIdentifier = ticketScheduleEntry.MemberIdentifier,
                    ScheduleLocationId = ticketScheduleEntry.ScheduleLocationId,
                    DateStart = ticketScheduleEntry.DateStart,
                    DateEnd = ticketScheduleEntry.DateEnd,
                    ReminderTimeId = ticketScheduleEntry.ReminderTimeId,
                    ScheduleStatusId = ticketScheduleEntry.ScheduleStatusId,
                    ScheduleTypeId = ticketScheduleEntry.ScheduleTypeId,
                    SpanId = ticketScheduleEntry.SpanId,
                    Done = ticketScheduleEntry.Done,
                    Acknowledged = ticketScheduleEntry.Acknowledged,
                    AllowScheduleConflicts = ticketScheduleEntry.AllowScheduleConflicts,
                    AddMemberToProject = ticketScheduleEntry.AddMemberToProject,
                    ProjectRoleId = ticketScheduleEntry.ProjectRoleId,
                    UpdatedBy = ticketScheduleEntry.UpdatedBy,
                    LastUpdated = ticketScheduleEntry.LastUpdated,
                    ClosedDate = ticketScheduleEntry.ClosedDate
                };
            }
        }

        /// <summary>
        /// Activity entries carry 10 properties. Compared with ticket entries they have ActivityId
        /// instead of TicketId and LocationId instead of ScheduleLocationId, and they have no start
        /// or end dates, reminder, status, type, span, closed date or project fields. Those 10 are
        /// copied by name into a new service object.
        /// </summary>
        internal DorteRen.SchedulingApiService.ActivityScheduleEntry GetApiActivityScheduleEntry(ActivityScheduleEntry activityScheduleEntry, DorteRen.SchedulingApiService.ActivityScheduleEntry api2ActivityScheduleEntry)
        {
            // A null activity entry returns null without creating an object.
            if (activityScheduleEntry == null)
            {
                return null;
            }
            else
            {
                // Every property is assigned as is; nothing here checks that ActivityId or
                // MemberId refer to anything, and zero or default values pass through unchanged.
                return new DorteRen.SchedulingApiService.ActivityScheduleEntry()
                {
                    Id = activityScheduleEntry.Id,
                    ActivityId = activityScheduleEntry.ActivityId,
                    MemberId = activityScheduleEntry.MemberId,
                    MemberIdentifier = activityScheduleEntry.MemberIdentifier,
                    LocationId = activityScheduleEntry.LocationId,
                    Done = activityScheduleEntry.Done,
                    Acknowledged = activityScheduleEntry.Acknowledged,
                    AllowScheduleConflicts = activityScheduleEntry.AllowScheduleConflicts,
                    UpdatedBy = activityScheduleEntry.UpdatedBy,
                    LastUpdated = activityScheduleEntry.LastUpdated
                };
            }
        }

        /// <summary>
        /// Reverse of GetApiActivityScheduleEntry over the same 10 properties. A property added to
        /// one direction needs the matching line here, or a round trip drops the value.
        /// </summary>
        internal ActivityScheduleEntry GetLocalActivityScheduleEntry(DorteRen.SchedulingApiService.ActivityScheduleEntry activityScheduleEntry)
        {
            // Null in, null out, as in the outbound direction.
            if (activityScheduleEntry == null)
            {
                return null;
            }
            else
            {
                return new ActivityScheduleEntry()
                {
                    Id = activityScheduleEntry.Id,
                    ActivityId = activityScheduleEntry.ActivityId,
                    MemberId = activityScheduleEntry.MemberId,
                    MemberIdentifier = activityScheduleEntry.MemberIdentifier,
                    LocationId = activityScheduleEntry.LocationId,
                    Done = activityScheduleEntry.Done,
                    Acknowledged = activityScheduleEntry.Acknowledged,
                    AllowScheduleConflicts = activityScheduleEntry.AllowScheduleConflicts,
                    UpdatedBy = activityScheduleEntry.UpdatedBy,
                    LastUpdated = activityScheduleEntry.LastUpdated
                };
            }
        }

        /// <summary>
        /// Misc entries have most of the ticket entry's properties, but ScheduleDescription takes
        /// the place of TicketId and there is no AddMemberToProject or ProjectRoleId; 17 properties
        /// are copied. AllowScheduleConflicts is listed last here rather than beside Acknowledged,
        /// which has no effect because each assignment is independent.
        /// </summary>
        internal DorteRen.SchedulingApiService.MiscScheduleEntry GetApiMiscScheduleEntry(MiscScheduleEntry miscScheduleEntry, DorteRen.SchedulingApiService.MiscScheduleEntry api2MiscScheduleEntry)
        {
            // Returns null for a null local entry before any property is read.
            if (miscScheduleEntry == null)
            {
                return null;
            }
            else
            {
                // DateStart, DateEnd and ClosedDate are copied separately, and nothing here checks
                // their order; a start later than its end is passed on unchanged.
                return new DorteRen.SchedulingApiService.MiscScheduleEntry()
                {
                    Id = miscScheduleEntry.Id,
                    ScheduleDescription = miscScheduleEntry.ScheduleDescription,
                    MemberId = miscScheduleEntry.MemberId,
                    MemberIdentifier = miscScheduleEntry.MemberIdentifier,
                    ScheduleLocationId = miscScheduleEntry.ScheduleLocationId,
                    DateStart = miscScheduleEntry.DateStart,
                    DateEnd = miscScheduleEntry.DateEnd,
                    ReminderTimeId = miscScheduleEntry.ReminderTimeId,
                    ScheduleStatusId = miscScheduleEntry.ScheduleStatusId,
                    ScheduleTypeId = miscScheduleEntry.ScheduleTypeId,
                    SpanId = miscScheduleEntry.SpanId,
                    Done = miscScheduleEntry.Done,
                    Acknowledged = miscScheduleEntry.Acknowledged,
                    UpdatedBy = miscScheduleEntry.UpdatedBy,
                    LastUpdated = miscScheduleEntry.LastUpdated,
                    ClosedDate = miscScheduleEntry.ClosedDate,
                    AllowScheduleConflicts = miscScheduleEntry.AllowScheduleConflicts
                };
            }
        }

        /// <summary>
        /// Reverse of GetApiMiscScheduleEntry over the same 17 properties, in the same order,
        /// returning null for null.
        /// </summary>
        internal MiscScheduleEntry GetLocalMiscScheduleEntry(DorteRen.SchedulingApiService.MiscScheduleEntry miscScheduleEntry)
        {
            if (miscScheduleEntry == null)
            {
                return null;
            }
            else
            {
                // ScheduleDescription is assigned as is, so a null or empty description on the
                // service side stays null or empty on the local side.
                return new MiscScheduleEntry()
                {
                    Id = miscScheduleEntry.Id,
                    ScheduleDescription = miscScheduleEntry.ScheduleDescription,
                    MemberId = miscScheduleEntry.MemberId,
                    MemberIdentifier = miscScheduleEntry.MemberIdentifier,
                    ScheduleLocationId = miscScheduleEntry.ScheduleLocationId,
                    DateStart = miscScheduleEntry.DateStart,
                    DateEnd = miscScheduleEntry.DateEnd,
                    ReminderTimeId = miscScheduleEntry.ReminderTimeId,
                    ScheduleStatusId = miscScheduleEntry.ScheduleStatusId,
                    ScheduleTypeId = miscScheduleEntry.ScheduleTypeId,
                    SpanId = miscScheduleEntry.SpanId,
                    Done = miscScheduleEntry.Done,
                    Acknowledged = miscScheduleEntry.Acknowledged,
                    UpdatedBy = miscScheduleEntry.UpdatedBy,
                    LastUpdated = miscScheduleEntry.LastUpdated,
                    ClosedDate = miscScheduleEntry.ClosedDate,
                    AllowScheduleConflicts = miscScheduleEntry.AllowScheduleConflicts
                };
            }
        }

        /// <summary>
        /// Find results identify the scheduled item through ObjectId together with ScheduleType and
        /// ScheduleTypeId, rather than through a TicketId or ActivityId. 16 properties are copied.
        /// Unlike the three entry types, there is no MemberIdentifier or AllowScheduleConflicts to
        /// carry over.
        /// </summary>
        internal DorteRen.SchedulingApiService.ScheduleEntryFindResult GetApiScheduleEntryFindResult(ScheduleEntryFindResult scheduleEntryFindResult, DorteRen.SchedulingApiService.ScheduleEntryFindResult api2ScheduleEntryFindResult)
        {
            // Null input gives null output, matching the other mappers in this region.
            if (scheduleEntryFindResult == null)
            {
                return null;
            }
            else
            {
                // ScheduleType is assigned directly, not through GetEnumValue, so both sides must
                // declare it with the same type for this line to compile.
                return new DorteRen.SchedulingApiService.ScheduleEntryFindResult()
                {
                    Id = scheduleEntryFindResult.Id,
                    ObjectId = scheduleEntryFindResult.ObjectId,
                    ScheduleType = scheduleEntryFindResult.ScheduleType,
                    ScheduleTypeId = scheduleEntryFindResult.ScheduleTypeId,
                    MemberId = scheduleEntryFindResult.MemberId,
                    ScheduleLocationId = scheduleEntryFindResult.ScheduleLocationId,
                    DateStart = scheduleEntryFindResult.DateStart,
                    DateEnd = scheduleEntryFindResult.DateEnd,
                    ReminderTimeId = scheduleEntryFindResult.ReminderTimeId,
                    ScheduleStatusId = scheduleEntryFindResult.ScheduleStatusId,
                    SpanId = scheduleEntryFindResult.SpanId,
                    ClosedDate = scheduleEntryFindResult.ClosedDate,
                    Done = scheduleEntryFindResult.Done,
                    Acknowledged = scheduleEntryFindResult.Acknowledged,
                    UpdatedBy = scheduleEntryFindResult.UpdatedBy,
                    LastUpdated = scheduleEntryFindResult.LastUpdated
                };
            }
        }

        /// <summary>
        /// Reverse of GetApiScheduleEntryFindResult over the same 16 properties. A find result
        /// mapped out and back keeps its ObjectId, dates and flags unchanged.
        /// </summary>
        internal ScheduleEntryFindResult GetLocalScheduleEntryFindResult(DorteRen.SchedulingApiService.ScheduleEntryFindResult scheduleEntryFindResult)
        {
            // Returns null for a null service result without creating a local object.
            if (scheduleEntryFindResult == null)
            {
                return null;
            }
            else
            {
                return new ScheduleEntryFindResult()
                {
                    Id = scheduleEntryFindResult.Id,
                    ObjectId = scheduleEntryFindResult.ObjectId,
                    ScheduleType = scheduleEntryFindResult.ScheduleType,
                    ScheduleTypeId = scheduleEntryFindResult.ScheduleTypeId,
                    MemberId = scheduleEntryFindResult.MemberId,
                    ScheduleLocationId = scheduleEntryFindResult.ScheduleLocationId,
                    DateStart = scheduleEntryFindResult.DateStart,
                    DateEnd = scheduleEntryFindResult.DateEnd,
                    ReminderTimeId = scheduleEntryFindResult.ReminderTimeId,
                    ScheduleStatusId = scheduleEntryFindResult.ScheduleStatusId,
                    SpanId = scheduleEntryFindResult.SpanId,
                    ClosedDate = scheduleEntryFindResult.ClosedDate,
                    Done = scheduleEntryFindResult.Done,
                    Acknowledged = scheduleEntryFindResult.Acknowledged,
                    UpdatedBy = scheduleEntryFindResult.UpdatedBy,
                    LastUpdated = scheduleEntryFindResult.LastUpdated
                };
            }
        }

        #endregion ISchedulingApiService

        #region IServiceTicketApiService

        /// <summary>
        /// Builds a service-side ticket in three passes: scalar ticket fields first, then six child
        /// collections mapped item by item, then the forty ticket-base fields. Assignments are
        /// written one by one instead of in an object initializer because the collections are set
        /// only under conditions. Null input returns null.
        /// </summary>
        internal DorteRen.ServiceTicketApiService.ServiceTicket GetApiServiceTicket(ServiceTicket serviceTicket, DorteRen.ServiceTicketApiService.ServiceTicket api2ServiceTicket)
        {
            // The guard must come before any collection is walked, since the loops below read the
            // argument's lists.
            if (serviceTicket == null)
            {
                return null;
            }
            else
            {
                // The new ticket is filled in place, and nothing refers to it until the return, so
                // the order of the assignments below does not change the result.
                DorteRen.ServiceTicketApiService.ServiceTicket returnServiceTicket = new DorteRen.ServiceTicketApiService.ServiceTicket();

                returnServiceTicket.CompanyIdentifier = serviceTicket.CompanyIdentifier;
                returnServiceTicket.Id = serviceTicket.Id;
                returnServiceTicket.DateReq = serviceTicket.DateReq;
                // DateReq and DateReqUtc are copied independently and neither is computed from the
                // other, so a change made to only one on the local object is carried over as is.
                returnServiceTicket.DateReqUtc = serviceTicket.DateReqUtc;
                returnServiceTicket.SubBillingAmount = serviceTicket.SubBillingAmount;
                returnServiceTicket.SubDateAccepted = serviceTicket.SubDateAccepted;
                returnServiceTicket.SubDateAcceptedUtc = serviceTicket.SubDateAcceptedUtc;
                returnServiceTicket.CustomerUpdatedFlag = serviceTicket.CustomerUpdatedFlag;
                returnServiceTicket.ContactPhoneNumber = serviceTicket.ContactPhoneNumber;
                returnServiceTicket.ContactPhoneExtension = serviceTicket.ContactPhoneExtension;
                returnServiceTicket.ContactEmailAddress = serviceTicket.ContactEmailAddress;
                returnServiceTicket.OpportunityId = serviceTicket.OpportunityId;
                returnServiceTicket.AgreementId = serviceTicket.AgreementId;
                returnServiceTicket.ServiceTeamId = serviceTicket.ServiceTeamId;
                returnServiceTicket.Severity = serviceTicket.Severity;
                returnServiceTicket.Impact = serviceTicket.Impact;
                // The three UTC dates and the three minute counts after them are each copied as
                // they stand; no value here is derived from another.
                returnServiceTicket.DateResolvedUTC = serviceTicket.DateResolvedUTC;
                returnServiceTicket.DateResplanUTC = serviceTicket.DateResplanUTC;
                returnServiceTicket.DateRespondedUTC = serviceTicket.DateRespondedUTC;
                returnServiceTicket.ResolveMinutes = serviceTicket.ResolveMinutes;
                returnServiceTicket.ResPlanMinutes = serviceTicket.ResPlanMinutes;
                returnServiceTicket.RespondMinutes = serviceTicket.RespondMinutes;
                returnServiceTicket.NewTicketContactEmailLookup = serviceTicket.NewTicketContactEmailLookup;
                returnServiceTicket.ExternalXRef = serviceTicket.ExternalXRef;
                // SubBillingMethod is turned into text and handed to GetEnumValue for the service
                // SrBillingMethod, so the local and service enums are matched through that text
                // rather than through their numbers.
                returnServiceTicket.SubBillingMethod = GetEnumValue<DorteRen.ServiceTicketApiService.SrBillingMethod>(serviceTicket.SubBillingMethod.ToString());
                returnServiceTicket.ProcessNotifications = serviceTicket.ProcessNotifications;
                // Each collection is copied only when it exists and has at least one item, so a
                // null list and an empty list give the same result: the destination property keeps
                // whatever the new object's constructor gave it. For example, three configurations
                // produce a new list of three mapped items in the same order, while zero
                // configurations produce no assignment at all.
                if (serviceTicket.Configurations != null && serviceTicket.Configurations.Count > 0)
                {
                    // A new list is created for each collection, so adding items to or removing
                    // them from the returned ticket's lists does not change the caller's lists.
                    returnServiceTicket.Configurations = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketConfiguration>();
                    foreach (var item in serviceTicket.Configurations)
                    {
                        // Each configuration is mapped on its own. A null item makes
                        // GetApiTicketConfiguration return null, and that null is added as an
                        // entry rather than skipped, so the new list has exactly as many entries
                        // as the source.
                        returnServiceTicket.Configurations.Add(GetApiTicketConfiguration(item, new DorteRen.ServiceTicketApiService.TicketConfiguration()));
                    }
                }
                // Detail, internal-analysis and resolution notes all go through GetApiTicketNote.
                // Which list a note lands in follows the source list it came from, not its
                // IsPartOf flags, which are copied untouched.
                if (serviceTicket.DetailNotes != null && serviceTicket.DetailNotes.Count > 0)
                {
                    returnServiceTicket.DetailNotes = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketNote>();
                    foreach (var item in serviceTicket.DetailNotes)
                    {
                        returnServiceTicket.DetailNotes.Add(GetApiTicketNote(item, new DorteRen.ServiceTicketApiService.TicketNote()));
                    }
                }
                // Internal-analysis notes follow the same rule: copied only when the source list
                // is non-null and non-empty, one mapped note per source note.
                if (serviceTicket.InternalAnalysisNotes != null && serviceTicket.InternalAnalysisNotes.Count > 0)
                {
                    returnServiceTicket.InternalAnalysisNotes = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketNote>();
                    foreach (var item in serviceTicket.InternalAnalysisNotes)
                    {
                        returnServiceTicket.InternalAnalysisNotes.Add(GetApiTicketNote(item, new DorteRen.ServiceTicketApiService.TicketNote()));
                    }
                }
                // Resolution notes follow the same rule; a ticket with no resolution notes leaves
                // the service property unset rather than empty.
                if (serviceTicket.ResolutionNotes != null && serviceTicket.ResolutionNotes.Count > 0)
                {
                    returnServiceTicket.ResolutionNotes = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketNote>();
                    foreach (var item in serviceTicket.ResolutionNotes)
                    {
                        returnServiceTicket.ResolutionNotes.Add(GetApiTicketNote(item, new DorteRen.ServiceTicketApiService.TicketNote()));
                    }
                }
                // Task items are mapped one per item through GetApiTicketTask, with the same
                // null-and-empty rule as the lists above.
                if (serviceTicket.TaskItems != null && serviceTicket.TaskItems.Count > 0)
                {
                    returnServiceTicket.TaskItems = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketTask>();
                    foreach (var item in serviceTicket.TaskItems)
                    {
                        returnServiceTicket.TaskItems.Add(GetApiTicketTask(item, new DorteRen.ServiceTicketApiService.TicketTask()));
                    }
                }
                // Documents are mapped one per item through GetApiDocumentInfo; an empty document
                // list is not assigned.
                if (serviceTicket.Documents != null && serviceTicket.Documents.Count > 0)
                {
                    returnServiceTicket.Documents = new System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo>();
                    foreach (var item in serviceTicket.Documents)
                    {
                        returnServiceTicket.Documents.Add(GetApiDocumentInfo(item, new DorteRen.ServiceTicketApiService.DocumentInfo()));
                    }
                }
                // After the collections, the remaining scalar fields are copied; SkipCallback and
                // ProcessNotifications are both plain flags passed through unchanged.
                returnServiceTicket.SkipCallback = serviceTicket.SkipCallback;
                returnServiceTicket.PortalTypeId = serviceTicket.PortalTypeId;
                returnServiceTicket.PoNumber = serviceTicket.PoNumber;
                returnServiceTicket.IsInSla = serviceTicket.IsInSla;
                // From TicketId to RecordType the assignments are the same forty properties, in
                // the same order, that GetApiTicketBase copies. A field added to the ticket base
                // needs adding in both places, or the full ticket mapping will lose it.
                returnServiceTicket.TicketId = serviceTicket.TicketId;
                returnServiceTicket.CompanyName = serviceTicket.CompanyName;
                returnServiceTicket.ContactName = serviceTicket.ContactName;
                returnServiceTicket.AddressLine1 = serviceTicket.AddressLine1;
                returnServiceTicket.AddressLine2 = serviceTicket.AddressLine2;
                returnServiceTicket.City = serviceTicket.City;
                returnServiceTicket.StateIdentifier = serviceTicket.StateIdentifier;
                returnServiceTicket.Zip = serviceTicket.Zip;
                returnServiceTicket.Country = serviceTicket.Country;
                returnServiceTicket.Board = serviceTicket.Board;
                returnServiceTicket.TicketStatus = serviceTicket.TicketStatus;
                returnServiceTicket.StatusName = serviceTicket.StatusName;
                returnServiceTicket.ClosedFlag = serviceTicket.ClosedFlag;
                returnServiceTicket.Type = serviceTicket.Type;
                returnServiceTicket.ServiceType = serviceTicket.ServiceType;
                returnServiceTicket.ServiceSubType = serviceTicket.ServiceSubType;
                returnServiceTicket.ServiceItem = serviceTicket.ServiceItem;
                returnServiceTicket.Priority = serviceTicket.Priority;
                returnServiceTicket.Location = serviceTicket.Location;
                returnServiceTicket.Source = serviceTicket.Source;
                returnServiceTicket.Summary = serviceTicket.Summary;
                returnServiceTicket.DetailDescription = serviceTicket.DetailDescription;
                returnServiceTicket.InternalDescription = serviceTicket.InternalDescription;
                returnServiceTicket.ResolutionDescription = serviceTicket.ResolutionDescription;
                returnServiceTicket.EnteredDate = serviceTicket.EnteredDate;
                returnServiceTicket.LastUpdated = serviceTicket.LastUpdated;
                returnServiceTicket.RequiredDate = serviceTicket.RequiredDate;
                returnServiceTicket.ClosedDate = serviceTicket.ClosedDate;
                returnServiceTicket.SiteName = serviceTicket.SiteName;
                returnServiceTicket.BudgetHours = serviceTicket.BudgetHours;
                returnServiceTicket.ActualHours = serviceTicket.ActualHours;
                returnServiceTicket.Approved = serviceTicket.Approved;
                returnServiceTicket.BoardId = serviceTicket.BoardId;
                returnServiceTicket.ClosedBy = serviceTicket.ClosedBy;
                returnServiceTicket.CompanyId = serviceTicket.CompanyId;
                returnServiceTicket.ContactId = serviceTicket.ContactId;
                returnServiceTicket.UpdatedBy = serviceTicket.UpdatedBy;
                returnServiceTicket.EmergencyFlag = serviceTicket.EmergencyFlag;
                returnServiceTicket.EnteredBy = serviceTicket.EnteredBy;
                returnServiceTicket.RecordType = serviceTicket.RecordType;

                // The returned ticket holds the scalar fields, any non-empty collections and the
                // base fields; properties not assigned above stay as the constructor set them.
                return returnServiceTicket;
            }
        }

        /// <summary>
        /// Inverse of GetApiServiceTicket, with the same three passes and the same property list.
        /// Child items go through GetLocalTicketConfiguration, GetLocalTicketNote,
        /// GetLocalTicketTask and GetLocalDocumentInfo, one call per item.
        /// </summary>
        internal ServiceTicket GetLocalServiceTicket(DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket)
        {
            // Null service ticket gives a null local ticket before any list is read.
            if (serviceTicket == null)
            {
                return null;
            }
            else
            {
                // As in the outbound direction, the ticket is built statement by statement so that
                // the collections can be set conditionally.
                ServiceTicket returnServiceTicket = new ServiceTicket();

                returnServiceTicket.CompanyIdentifier = serviceTicket.CompanyIdentifier;
                returnServiceTicket.Id = serviceTicket.Id;
                returnServiceTicket.DateReq = serviceTicket.DateReq;
                returnServiceTicket.DateReqUtc = serviceTicket.DateReqUtc;
                returnServiceTicket.SubBillingAmount = serviceTicket.SubBillingAmount;
                returnServiceTicket.SubDateAccepted = serviceTicket.SubDateAccepted;
                returnServiceTicket.SubDateAcceptedUtc = serviceTicket.SubDateAcceptedUtc;
                returnServiceTicket.CustomerUpdatedFlag = serviceTicket.CustomerUpdatedFlag;
                returnServiceTicket.ContactPhoneNumber = serviceTicket.ContactPhoneNumber;
                returnServiceTicket.ContactPhoneExtension = serviceTicket.ContactPhoneExtension;
                returnServiceTicket.ContactEmailAddress = serviceTicket.ContactEmailAddress;
                returnServiceTicket.OpportunityId = serviceTicket.OpportunityId;
                returnServiceTicket.AgreementId = serviceTicket.AgreementId;
                returnServiceTicket.ServiceTeamId = serviceTicket.ServiceTeamId;
                returnServiceTicket.Severity = serviceTicket.Severity;
                returnServiceTicket.Impact = serviceTicket.Impact;
                returnServiceTicket.DateResolvedUTC = serviceTicket.DateResolvedUTC;
                returnServiceTicket.DateResplanUTC = serviceTicket.DateResplanUTC;
                returnServiceTicket.DateRespondedUTC = serviceTicket.DateRespondedUTC;
                returnServiceTicket.ResolveMinutes = serviceTicket.ResolveMinutes;
                returnServiceTicket.ResPlanMinutes = serviceTicket.ResPlanMinutes;
                returnServiceTicket.RespondMinutes = serviceTicket.RespondMinutes;
                returnServiceTicket.NewTicketContactEmailLookup = serviceTicket.NewTicketContactEmailLookup;
                returnServiceTicket.ExternalXRef = serviceTicket.ExternalXRef;
                // SubBillingMethod is converted back into the local SrBillingMethod, again through
                // the value's text form and GetEnumValue.
                returnServiceTicket.SubBillingMethod = GetEnumValue<SrBillingMethod>(serviceTicket.SubBillingMethod.ToString());
                returnServiceTicket.ProcessNotifications = serviceTicket.ProcessNotifications;
                // Same rule as outbound: a null or empty service list leaves the local property as
                // the constructor set it. For example, two configurations give a local list of
                // two, in source order.
                if (serviceTicket.Configurations != null && serviceTicket.Configurations.Count > 0)
                {
                    returnServiceTicket.Configurations = new System.Collections.Generic.List<TicketConfiguration>();
                    foreach (var item in serviceTicket.Configurations)
                    {
                        returnServiceTicket.Configurations.Add(GetLocalTicketConfiguration(item));
                    }
                }
                // Notes are placed into the local list matching the service list they came from;
                // the notes' own flags play no part in that choice.
                if (serviceTicket.DetailNotes != null && serviceTicket.DetailNotes.Count > 0)
                {
                    returnServiceTicket.DetailNotes = new System.Collections.Generic.List<TicketNote>();
                    foreach (var item in serviceTicket.DetailNotes)
                    {
                        returnServiceTicket.DetailNotes.Add(GetLocalTicketNote(item));
                    }
                }
                if (serviceTicket.InternalAnalysisNotes != null && serviceTicket.InternalAnalysisNotes.Count > 0)
                {
                    returnServiceTicket.InternalAnalysisNotes = new System.Collections.Generic.List<TicketNote>();
                    foreach (var item in serviceTicket.InternalAnalysisNotes)
                    {
                        returnServiceTicket.InternalAnalysisNotes.Add(GetLocalTicketNote(item));
                    }
                }
                if (serviceTicket.ResolutionNotes != null && serviceTicket.ResolutionNotes.Count > 0)
                {
                    returnServiceTicket.ResolutionNotes = new System.Collections.Generic.List<TicketNote>();
                    foreach (var item in serviceTicket.ResolutionNotes)
                    {
                        returnServiceTicket.ResolutionNotes.Add(GetLocalTicketNote(item));
                    }
                }
                // Task items map one to one; a null item comes through as a null entry in the
                // local list.
                if (serviceTicket.TaskItems != null && serviceTicket.TaskItems.Count > 0)
                {
                    returnServiceTicket.TaskItems = new System.Collections.Generic.List<TicketTask>();
                    foreach (var item in serviceTicket.TaskItems)
                    {
                        returnServiceTicket.TaskItems.Add(GetLocalTicketTask(item));
                    }
                }
                // Documents follow the same null-and-empty rule as the other five collections.
                if (serviceTicket.Documents != null && serviceTicket.Documents.Count > 0)
                {
                    returnServiceTicket.Documents = new System.Collections.Generic.List<DocumentInfo>();
                    foreach (var item in serviceTicket.Documents)
                    {
                        returnServiceTicket.Documents.Add(GetLocalDocumentInfo(item));
                    }
                }
                returnServiceTicket.SkipCallback = serviceTicket.SkipCallback;
                returnServiceTicket.PortalTypeId = serviceTicket.PortalTypeId;
                returnServiceTicket.PoNumber = serviceTicket.PoNumber;
                returnServiceTicket.IsInSla = serviceTicket.IsInSla;
                // The base block again mirrors GetLocalTicketBase field for field, so both need
                // the same edits.
                returnServiceTicket.TicketId = serviceTicket.TicketId;
                returnServiceTicket.CompanyName = serviceTicket.CompanyName;
                returnServiceTicket.ContactName = serviceTicket.ContactName;
                returnServiceTicket.AddressLine1 = serviceTicket.AddressLine1;
                returnServiceTicket.AddressLine2 = serviceTicket.AddressLine2;
                returnServiceTicket.City = serviceTicket.City;
                returnServiceTicket.StateIdentifier = serviceTicket.StateIdentifier;
                returnServiceTicket.Zip = serviceTicket.Zip;
                returnServiceTicket.Country = serviceTicket.Country;
                returnServiceTicket.Board = serviceTicket.Board;
                returnServiceTicket.TicketStatus = serviceTicket.TicketStatus;
                returnServiceTicket.StatusName = serviceTicket.StatusName;
                returnServiceTicket.ClosedFlag = serviceTicket.ClosedFlag;
                returnServiceTicket.Type = serviceTicket.Type;
                returnServiceTicket.ServiceType = serviceTicket.ServiceType;
                returnServiceTicket.ServiceSubType = serviceTicket.ServiceSubType;
                returnServiceTicket.ServiceItem = serviceTicket.ServiceItem;
                returnServiceTicket.Priority = serviceTicket.Priority;
                returnServiceTicket.Location = serviceTicket.Location;
                returnServiceTicket.Source = serviceTicket.Source;
                returnServiceTicket.Summary = serviceTicket.Summary;
                returnServiceTicket.DetailDescription = serviceTicket.DetailDescription;
                returnServiceTicket.InternalDescription = serviceTicket.InternalDescription;
                returnServiceTicket.ResolutionDescription = serviceTicket.ResolutionDescription;
                returnServiceTicket.EnteredDate = serviceTicket.EnteredDate;
                returnServiceTicket.LastUpdated = serviceTicket.LastUpdated;
                returnServiceTicket.RequiredDate = serviceTicket.RequiredDate;
                returnServiceTicket.ClosedDate = serviceTicket.ClosedDate;
                returnServiceTicket.SiteName = serviceTicket.SiteName;
                returnServiceTicket.BudgetHours = serviceTicket.BudgetHours;
                returnServiceTicket.ActualHours = serviceTicket.ActualHours;
                returnServiceTicket.Approved = serviceTicket.Approved;
                returnServiceTicket.BoardId = serviceTicket.BoardId;
                returnServiceTicket.ClosedBy = serviceTicket.ClosedBy;
                returnServiceTicket.CompanyId = serviceTicket.CompanyId;
                returnServiceTicket.ContactId = serviceTicket.ContactId;
                returnServiceTicket.UpdatedBy = serviceTicket.UpdatedBy;
                returnServiceTicket.EmergencyFlag = serviceTicket.EmergencyFlag;
                returnServiceTicket.EnteredBy = serviceTicket.EnteredBy;
                returnServiceTicket.RecordType = serviceTicket.RecordType;

                // Returns a new local ticket separate from the service object; only the lists
                // created above are new, not the objects their items point to beyond what the
                // per-item mappers build.
                return returnServiceTicket;
            }
        }

        /// <summary>
        /// Copies the forty shared ticket fields into a new service TicketBase. Used on its own it
        /// sets none of the ServiceTicket-only fields such as Severity, SubBillingMethod or the
        /// note and task lists.
        /// </summary>
        internal DorteRen.ServiceTicketApiService.TicketBase GetApiTicketBase(TicketBase ticketBase, DorteRen.ServiceTicketApiService.TicketBase api2TicketBase)
        {
            // A null ticket base maps to null.
            if (ticketBase == null)
            {
                return null;
            }
            else
            {
                // ClosedFlag, ClosedDate and ClosedBy are copied separately, and nothing here
                // checks that they agree with one another.
                return new DorteRen.ServiceTicketApiService.TicketBase()
                {
                    TicketId = ticketBase.TicketId,
                    CompanyName = ticketBase.CompanyName,
                    ContactName = ticketBase.ContactName,
                    AddressLine1 = ticketBase.AddressLine1,
                    AddressLine2 = ticketBase.AddressLine2,
                    City = ticketBase.City,
                    StateIdentifier = ticketBase.StateIdentifier,
                    Zip = ticketBase.Zip,
                    Country = ticketBase.Country,
                    Board = ticketBase.Board,
                    TicketStatus = ticketBase.TicketStatus,
                    StatusName = ticketBase.StatusName,
                    ClosedFlag = ticketBase.ClosedFlag,
                    Type = ticketBase.Type,
                    ServiceType = ticketBase.ServiceType,
                    ServiceSubType = ticketBase.ServiceSubType,
                    ServiceItem = ticketBase.ServiceItem,
                    Priority = ticketBase.Priority,
                    Location = ticketBase.Location,
                    Source = ticketBase.Source,
                    Summary = ticketBase.Summary,
                    DetailDescription = ticketBase.DetailDescription,
                    InternalDescription = ticketBase.InternalDescription,
                    ResolutionDescription = ticketBase.ResolutionDescription,
                    EnteredDate = ticketBase.EnteredDate,
                    LastUpdated = ticketBase.LastUpdated,
                    RequiredDate = ticketBase.RequiredDate,
                    ClosedDate = ticketBase.ClosedDate,
                    SiteName = ticketBase.SiteName,
                    BudgetHours = ticketBase.BudgetHours,
                    ActualHours = ticketBase.ActualHours,
                    Approved = ticketBase.Approved,
                    BoardId = ticketBase.BoardId,
                    ClosedBy = ticketBase.ClosedBy,
                    CompanyId = ticketBase.CompanyId,
                    ContactId = ticketBase.ContactId,
                    UpdatedBy = ticketBase.UpdatedBy,
                    EmergencyFlag = ticketBase.EmergencyFlag,
                    EnteredBy = ticketBase.EnteredBy,
                    RecordType = ticketBase.RecordType
                };
            }
        }

        /// <summary>
        /// Reverse of GetApiTicketBase over the same forty properties, so a ticket base mapped out
        /// and back keeps all of them.
        /// </summary>
        internal TicketBase GetLocalTicketBase(DorteRen.ServiceTicketApiService.TicketBase ticketBase)
        {
            // Null in, null out, as for every mapper in this class.
            if (ticketBase == null)
            {
                return null;
            }
            else
            {
                return new TicketBase()
                {
                    TicketId = ticketBase.TicketId,
                    CompanyName = ticketBase.CompanyName,
                    ContactName = ticketBase.ContactName,
                    AddressLine1 = ticketBase.AddressLine1,
                    AddressLine2 = ticketBase.AddressLine2,
                    City = ticketBase.City,
                    StateIdentifier = ticketBase.StateIdentifier,
                    Zip = ticketBase.Zip,
                    Country = ticketBase.Country,
                    Board = ticketBase.Board,
                    TicketStatus = ticketBase.TicketStatus,
                    StatusName = ticketBase.StatusName,
                    ClosedFlag = ticketBase.ClosedFlag,
                    Type = ticketBase.Type,
                    ServiceType = ticketBase.ServiceType,
                    ServiceSubType = ticketBase.ServiceSubType,
                    ServiceItem = ticketBase.ServiceItem,
                    Priority = ticketBase.Priority,
                    Location = ticketBase.Location,
                    Source = ticketBase.Source,
                    Summary = ticketBase.Summary,
                    DetailDescription = ticketBase.DetailDescription,
                    InternalDescription = ticketBase.InternalDescription,
                    ResolutionDescription = ticketBase.ResolutionDescription,
                    EnteredDate = ticketBase.EnteredDate,
                    LastUpdated = ticketBase.LastUpdated,
                    RequiredDate = ticketBase.RequiredDate,
                    ClosedDate = ticketBase.ClosedDate,
                    SiteName = ticketBase.SiteName,
                    BudgetHours = ticketBase.BudgetHours,
                    ActualHours = ticketBase.ActualHours,
                    Approved = ticketBase.Approved,
                    BoardId = ticketBase.BoardId,
                    ClosedBy = ticketBase.ClosedBy,
                    CompanyId = ticketBase.CompanyId,
                    ContactId = ticketBase.ContactId,
                    UpdatedBy = ticketBase.UpdatedBy,
                    EmergencyFlag = ticketBase.EmergencyFlag,
                    EnteredBy = ticketBase.EnteredBy,
                    RecordType = ticketBase.RecordType
                };
            }
        }

        /// <summary>
        /// Configurations carry only Id and DeviceIdentifier here; both are copied.
        /// GetApiServiceTicket calls this once per configuration item.
        /// </summary>
        internal DorteRen.ServiceTicketApiService.TicketConfiguration GetApiTicketConfiguration(TicketConfiguration ticketConfiguration, DorteRen.ServiceTicketApiService.TicketConfiguration api2TicketConfiguration)
        {
            // A null configuration returns null, which GetApiServiceTicket then adds to its list
            // as a null entry.
            if (ticketConfiguration == null)
            {
                return null;
            }
            else
            {
                return new DorteRen.ServiceTicketApiService.TicketConfiguration()
                {
                    Id = ticketConfiguration.Id,
                    DeviceIdentifier = ticketConfiguration.DeviceIdentifier
                };
            }
        }

        /// <summary>
        /// Reverse of GetApiTicketConfiguration over the same two properties.
        /// </summary>
        internal TicketConfiguration GetLocalTicketConfiguration(DorteRen.ServiceTicketApiService.TicketConfiguration ticketConfiguration)
        {
            if (ticketConfiguration == null)
            {
                return null;
            }
            else
            {
                return new TicketConfiguration()
                {
                    Id = ticketConfiguration.Id,
                    DeviceIdentifier = ticketConfiguration.DeviceIdentifier
                };
            }
        }

        /// <summary>
        /// Maps a local ticket note to the service type by copying 15 properties, including both
        /// DateCreated and DateCreatedUtc, which are copied independently. GetApiServiceTicket uses
        /// this for all three note lists.
        /// </summary>
        internal DorteRen.ServiceTicketApiService.TicketNote GetApiTicketNote(TicketNote ticketNote, DorteRen.ServiceTicketApiService.TicketNote api2TicketNote)
        {
            // Null input returns null, so a null note in any of the three note lists stays null in
            // the mapped list.
            if (ticketNote == null)
            {
                return null;
            }
            else
            {
                // IsInternalNote and IsExternalNote are separate booleans copied as is, and
                // nothing here keeps them mutually exclusive; the three IsPartOf flags are
                // likewise copied without being checked against the list the note sits in.
                return new DorteRen.ServiceTicketApiService.TicketNote()
                {
                    Id = ticketNote.Id,
                    CustomerUpdatedFlag = ticketNote.CustomerUpdatedFlag,
                    NoteText = ticketNote.NoteText,
                    IsInternalNote = ticketNote.IsInternalNote,
                    IsExternalNote = ticketNote.IsExternalNote,
                    ProcessNotifications = ticketNote.ProcessNotifications,
                    IsPartOfDetailDescription = ticketNote.IsPartOfDetailDescription,
                    IsPartOfInternalAnalysis = ticketNote.IsPartOfInternalAnalysis,
                    IsPartOfResolution = ticketNote.IsPartOfResolution,
                    MemberId = ticketNote.MemberId,
                    ContactId = ticketNote.ContactId,
                    DateCreated = ticketNote.DateCreated,
                    CreatedBy = ticketNote.CreatedBy,
                    MemberFullName = ticketNote.MemberFullName,
                    DateCreatedUtc = ticketNote.DateCreatedUtc
                };
            }
        }

        #endregion IServiceTicketApiService
    }
}
