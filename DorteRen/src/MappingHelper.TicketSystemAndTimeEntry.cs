/*
 * Converts records between the program's own ticket, document, product, version and time-entry
 * types and the matching types of the ServiceTicketApiService, SystemApiService and
 * TimeEntryApiService namespaces. Most records have a pair of methods: a GetApi method that builds
 * a new service-side object from a local one, and a GetLocal method that builds a new local object
 * from a service one. Every method returns null for null input and otherwise copies each listed
 * property to the target property of the same name without changing its value. Only the two
 * product mappers in each direction call other members: they rebuild their bundle component lists
 * entry by entry through the component mappers. None of these methods reads or writes class state,
 * so they can be called in any order and any number of times.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        /// <summary>
        /// Turns a service-side ticket note into the program's TicketNote by copying each listed
        /// property to the property of the same name. The visibility flags IsInternalNote and
        /// IsExternalNote and the three IsPartOf flags are copied one by one and never checked
        /// against each other, so a source note with both internal and external set yields a local
        /// note with both set. DateCreated and DateCreatedUtc travel as two separate values;
        /// neither is computed from the other, so a mismatch between them in the source is carried
        /// over unchanged.
        /// </summary>
        internal TicketNote GetLocalTicketNote(ServiceTicketApiService.TicketNote ticketNote)
        {
            // A null note maps to null rather than to an empty TicketNote, and the initializer
            // below is never reached, so callers that map optional notes must check the result
            // before reading from it.
            if (ticketNote == null) return null;
            // The object initializer runs after the TicketNote constructor, so any default the
            // constructor gives a listed property is replaced by the source value, while
            // properties not listed here keep their constructor defaults.
            return new TicketNote()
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
                                     DateCreatedUtc = ticketNote.DateCreatedUtc,
                                 };
        }
        
        /// <summary>
        /// Produces a new service TicketTask from a local one, copying the same ten properties that
        /// GetLocalTicketTask copies in the other direction. Because both lists match, a task
        /// converted to the service type and back holds the same values in those ten properties: Id
        /// 7 with IsClosed true comes back as Id 7 with IsClosed true. ChildId and ChildDesc are
        /// passed through as they are; no lookup of a child record takes place.
        /// </summary>
        internal ServiceTicketApiService.TicketTask GetApiTicketTask(TicketTask ticketTask, ServiceTicketApiService.TicketTask api2TicketTask)
        {
            // Returning null keeps a missing local task missing on the service side instead of
            // producing an object filled with default values.
            if (ticketTask == null) return null;
            // A fresh service object is built on every non-null call, so the returned instance is
            // never ticketTask or any other object passed in.
            return new ServiceTicketApiService.TicketTask()
                                                          {
                                                              Id = ticketTask.Id,
                                                              TicketId = ticketTask.TicketId,
                                                              Notes = ticketTask.Notes,
                                                              IsClosed = ticketTask.IsClosed,
                                                              Priority = ticketTask.Priority,
                                                              StartDate = ticketTask.StartDate,
                                                              Resolution = ticketTask.Resolution,
                                                              ChildId = ticketTask.ChildId,
                                                              ChildDesc = ticketTask.ChildDesc,
                                                              CustUpdateFlag = ticketTask.CustUpdateFlag,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiTicketTask over the same ten properties. IsClosed and Resolution are
        /// copied independently, so a closed task with an empty resolution stays closed with an
        /// empty resolution, and CustUpdateFlag is copied as a value, not set by this conversion.
        /// </summary>
        internal TicketTask GetLocalTicketTask(ServiceTicketApiService.TicketTask ticketTask)
        {
            // Null stays null, so mapping a sequence of service tasks element by element keeps
            // null entries at the same positions.
            if (ticketTask == null) return null;
            // StartDate and Priority are assigned without conversion, so the local task carries
            // exactly the date and priority value the service object held.
            return new TicketTask()
                                 {
                                     Id = ticketTask.Id,
                                     TicketId = ticketTask.TicketId,
                                     Notes = ticketTask.Notes,
                                     IsClosed = ticketTask.IsClosed,
                                     Priority = ticketTask.Priority,
                                     StartDate = ticketTask.StartDate,
                                     Resolution = ticketTask.Resolution,
                                     ChildId = ticketTask.ChildId,
                                     ChildDesc = ticketTask.ChildDesc,
                                     CustUpdateFlag = ticketTask.CustUpdateFlag,
                                 };
        }
        
        /// <summary>
        /// Copies the twelve properties of a local DocumentInfo into a new service DocumentInfo.
        /// FileName, ServerFileName and Path are copied as separate values and are never combined
        /// or checked, so a record whose Path and FileName disagree is passed on unchanged. Content
        /// is assigned straight from the local object; nothing is read from a file or any other
        /// source during the conversion.
        /// </summary>
        internal ServiceTicketApiService.DocumentInfo GetApiDocumentInfo(DocumentInfo documentInfo, ServiceTicketApiService.DocumentInfo api2DocumentInfo)
        {
            // Without this guard the first property read in the initializer would throw on a null
            // document; with it, a null document maps to null.
            if (documentInfo == null) return null;
            // The flags IsLink, IsImage and IsPublic are copied one by one, so any combination,
            // such as a link that is also marked as an image, passes through without being
            // rejected or adjusted.
            return new ServiceTicketApiService.DocumentInfo()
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
        /// Reverse of GetApiDocumentInfo with the same twelve properties, so a document mapped from
        /// the service type to the local type and back keeps the values of all twelve. LastUpdated
        /// is copied as it stands, with no time zone applied.
        /// </summary>
        internal DocumentInfo GetLocalDocumentInfo(ServiceTicketApiService.DocumentInfo documentInfo)
        {
            // A null service document gives a null local document, matching the behaviour of
            // GetApiDocumentInfo.
            if (documentInfo == null) return null;
            // Owner and ChildDesc are plain assignments; the mapper does not resolve them to other
            // records or validate them.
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
        /// Builds a service TicketFindResult from a local search result by copying each listed
        /// property by name, with no computed fields. Status is carried three ways, TicketStatus,
        /// StatusName and StatusId, and all three are copied independently, so if they disagree on
        /// the local side they disagree on the service side too. The UTC-suffixed date fields are
        /// copied with no conversion, and the minute counts ResolveMins, ResPlanMins and
        /// RespondMins are not recomputed from DateResolvedUTC, DateResplanUTC or DateRespondedUTC.
        /// </summary>
        internal ServiceTicketApiService.TicketFindResult GetApiTicketFindResult(TicketFindResult ticketFindResult, ServiceTicketApiService.TicketFindResult api2TicketFindResult)
        {
            // A null search result maps to null, so converting a result list entry by entry keeps
            // any null entries in place.
            if (ticketFindResult == null) return null;
            // The address parts AddressLine1, AddressLine2, City, StateIdentifier, Zip and Country
            // stay separate fields; nothing here joins, trims or formats them, and
            // ContactEmailAddress and ContactPhoneNumber are likewise passed through untouched.
            return new ServiceTicketApiService.TicketFindResult()
                                                          {
                                                              Id = ticketFindResult.Id,
                                                              CompanyName = ticketFindResult.CompanyName,
                                                              CompanyId = ticketFindResult.CompanyId,
                                                              ContactId = ticketFindResult.ContactId,
                                                              ContactName = ticketFindResult.ContactName,
                                                              AddressLine1 = ticketFindResult.AddressLine1,
                                                              AddressLine2 = ticketFindResult.AddressLine2,
                                                              City = ticketFindResult.City,
                                                              StateIdentifier = ticketFindResult.StateIdentifier,
                                                              Zip = ticketFindResult.Zip,
                                                              Country = ticketFindResult.Country,
                                                              BoardName = ticketFindResult.BoardName,
                                                              BoardId = ticketFindResult.BoardId,
                                                              TicketStatus = ticketFindResult.TicketStatus,
                                                              StatusName = ticketFindResult.StatusName,
                                                              ClosedFlag = ticketFindResult.ClosedFlag,
                                                              Type = ticketFindResult.Type,
                                                              SubType = ticketFindResult.SubType,
                                                              SubTypeItem = ticketFindResult.SubTypeItem,
                                                              Priority = ticketFindResult.Priority,
                                                              Location = ticketFindResult.Location,
                                                              Source = ticketFindResult.Source,
                                                              Summary = ticketFindResult.Summary,
                                                              EnteredDateUTC = ticketFindResult.EnteredDateUTC,
                                                              LastUpdatedUTC = ticketFindResult.LastUpdatedUTC,
                                                              Resources = ticketFindResult.Resources,
                                                              RequiredDateUTC = ticketFindResult.RequiredDateUTC,
                                                              ClosedDateUTC = ticketFindResult.ClosedDateUTC,
                                                              SiteName = ticketFindResult.SiteName,
                                                              BudgetHours = ticketFindResult.BudgetHours,
                                                              ActualHours = ticketFindResult.ActualHours,
                                                              Approved = ticketFindResult.Approved,
                                                              ClosedBy = ticketFindResult.ClosedBy,
                                                              ResolveMins = ticketFindResult.ResolveMins,
                                                              ResPlanMins = ticketFindResult.ResPlanMins,
                                                              RespondMins = ticketFindResult.RespondMins,
                                                              UpdatedBy = ticketFindResult.UpdatedBy,
                                                              RecordType = ticketFindResult.RecordType,
                                                              TeamId = ticketFindResult.TeamId,
                                                              AgreementId = ticketFindResult.AgreementId,
                                                              Severity = ticketFindResult.Severity,
                                                              Impact = ticketFindResult.Impact,
                                                              DateResolvedUTC = ticketFindResult.DateResolvedUTC,
                                                              DateResplanUTC = ticketFindResult.DateResplanUTC,
                                                              DateRespondedUTC = ticketFindResult.DateRespondedUTC,
                                                              ContactEmailAddress = ticketFindResult.ContactEmailAddress,
                                                              ContactPhoneNumber = ticketFindResult.ContactPhoneNumber,
                                                              IsInSla = ticketFindResult.IsInSla,
                                                              StatusId = ticketFindResult.StatusId,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiTicketFindResult with the same property list, used to turn service
        /// search results into local ones. BudgetHours and ActualHours are copied, not compared,
        /// and IsInSla is taken from the service value rather than worked out from the dates.
        /// ClosedFlag and ClosedDateUTC are also independent, so a result with ClosedFlag false and
        /// a set ClosedDateUTC keeps both values on the local side.
        /// </summary>
        internal TicketFindResult GetLocalTicketFindResult(ServiceTicketApiService.TicketFindResult ticketFindResult)
        {
            // Null input returns null before any property is read.
            if (ticketFindResult == null) return null;
            // CompanyId, ContactId, BoardId, TeamId and AgreementId are copied as bare values next
            // to CompanyName, ContactName and BoardName; no name is looked up from an id or an id
            // from a name, so both must already be consistent in the source.
            return new TicketFindResult()
                                 {
                                     Id = ticketFindResult.Id,
                                     CompanyName = ticketFindResult.CompanyName,
                                     CompanyId = ticketFindResult.CompanyId,
                                     ContactId = ticketFindResult.ContactId,
                                     ContactName = ticketFindResult.ContactName,
                                     AddressLine1 = ticketFindResult.AddressLine1,
                                     AddressLine2 = ticketFindResult.AddressLine2,
                                     City = ticketFindResult.City,
                                     StateIdentifier = ticketFindResult.StateIdentifier,
                                     Zip = ticketFindResult.Zip,
                                     Country = ticketFindResult.Country,
                                     BoardName = ticketFindResult.BoardName,
                                     BoardId = ticketFindResult.BoardId,
                                     TicketStatus = ticketFindResult.TicketStatus,
                                     StatusName = ticketFindResult.StatusName,
                                     ClosedFlag = ticketFindResult.ClosedFlag,
                                     Type = ticketFindResult.Type,
                                     SubType = ticketFindResult.SubType,
                                     SubTypeItem = ticketFindResult.SubTypeItem,
                                     Priority = ticketFindResult.Priority,
                                     Location = ticketFindResult.Location,
                                     Source = ticketFindResult.Source,
                                     Summary = ticketFindResult.Summary,
                                     EnteredDateUTC = ticketFindResult.EnteredDateUTC,
                                     LastUpdatedUTC = ticketFindResult.LastUpdatedUTC,
                                     Resources = ticketFindResult.Resources,
                                     RequiredDateUTC = ticketFindResult.RequiredDateUTC,
                                     ClosedDateUTC = ticketFindResult.ClosedDateUTC,
                                     SiteName = ticketFindResult.SiteName,
                                     BudgetHours = ticketFindResult.BudgetHours,
                                     ActualHours = ticketFindResult.ActualHours,
                                     Approved = ticketFindResult.Approved,
                                     ClosedBy = ticketFindResult.ClosedBy,
                                     ResolveMins = ticketFindResult.ResolveMins,
                                     ResPlanMins = ticketFindResult.ResPlanMins,
                                     RespondMins = ticketFindResult.RespondMins,
                                     UpdatedBy = ticketFindResult.UpdatedBy,
                                     RecordType = ticketFindResult.RecordType,
                                     TeamId = ticketFindResult.TeamId,
                                     AgreementId = ticketFindResult.AgreementId,
                                     Severity = ticketFindResult.Severity,
                                     Impact = ticketFindResult.Impact,
                                     DateResolvedUTC = ticketFindResult.DateResolvedUTC,
                                     DateResplanUTC = ticketFindResult.DateResplanUTC,
                                     DateRespondedUTC = ticketFindResult.DateRespondedUTC,
                                     ContactEmailAddress = ticketFindResult.ContactEmailAddress,
                                     ContactPhoneNumber = ticketFindResult.ContactPhoneNumber,
                                     IsInSla = ticketFindResult.IsInSla,
                                     StatusId = ticketFindResult.StatusId,
                                 };
        }
        
        /// <summary>
        /// Copies a local knowledge base result into a new service KnowledgeBaseResult. The record
        /// is identified by TicketId, the first value copied, and no separate Id is assigned.
        /// Unlike the ticket search mapping, the date fields EnteredDate, LastUpdated, RequiredDate
        /// and ClosedDate carry no UTC suffix, and they are copied as they are without conversion.
        /// </summary>
        internal ServiceTicketApiService.KnowledgeBaseResult GetApiKnowledgeBaseResult(KnowledgeBaseResult knowledgeBaseResult, ServiceTicketApiService.KnowledgeBaseResult api2KnowledgeBaseResult)
        {
            // A null local result maps to null rather than to an empty service result.
            if (knowledgeBaseResult == null) return null;
            // The three texts DetailDescription, InternalDescription and ResolutionDescription are
            // copied whole and are not trimmed, shortened or merged, so the service object holds
            // the full text of each exactly as the local object does.
            return new ServiceTicketApiService.KnowledgeBaseResult()
                                                          {
                                                              TicketId = knowledgeBaseResult.TicketId,
                                                              CompanyName = knowledgeBaseResult.CompanyName,
                                                              ContactName = knowledgeBaseResult.ContactName,
                                                              AddressLine1 = knowledgeBaseResult.AddressLine1,
                                                              AddressLine2 = knowledgeBaseResult.AddressLine2,
                                                              City = knowledgeBaseResult.City,
                                                              StateIdentifier = knowledgeBaseResult.StateIdentifier,
                                                              Zip = knowledgeBaseResult.Zip,
                                                              Country = knowledgeBaseResult.Country,
                                                              Board = knowledgeBaseResult.Board,
                                                              TicketStatus = knowledgeBaseResult.TicketStatus,
                                                              StatusName = knowledgeBaseResult.StatusName,
                                                              ClosedFlag = knowledgeBaseResult.ClosedFlag,
                                                              Type = knowledgeBaseResult.Type,
                                                              ServiceType = knowledgeBaseResult.ServiceType,
                                                              ServiceSubType = knowledgeBaseResult.ServiceSubType,
                                                              ServiceItem = knowledgeBaseResult.ServiceItem,
                                                              Priority = knowledgeBaseResult.Priority,
                                                              Location = knowledgeBaseResult.Location,
                                                              Source = knowledgeBaseResult.Source,
                                                              Summary = knowledgeBaseResult.Summary,
                                                              DetailDescription = knowledgeBaseResult.DetailDescription,
                                                              InternalDescription = knowledgeBaseResult.InternalDescription,
                                                              ResolutionDescription = knowledgeBaseResult.ResolutionDescription,
                                                              EnteredDate = knowledgeBaseResult.EnteredDate,
                                                              LastUpdated = knowledgeBaseResult.LastUpdated,
                                                              RequiredDate = knowledgeBaseResult.RequiredDate,
                                                              ClosedDate = knowledgeBaseResult.ClosedDate,
                                                              SiteName = knowledgeBaseResult.SiteName,
                                                              BudgetHours = knowledgeBaseResult.BudgetHours,
                                                              ActualHours = knowledgeBaseResult.ActualHours,
                                                              Approved = knowledgeBaseResult.Approved,
                                                              BoardId = knowledgeBaseResult.BoardId,
                                                              ClosedBy = knowledgeBaseResult.ClosedBy,
                                                              CompanyId = knowledgeBaseResult.CompanyId,
                                                              ContactId = knowledgeBaseResult.ContactId,
                                                              UpdatedBy = knowledgeBaseResult.UpdatedBy,
                                                              EmergencyFlag = knowledgeBaseResult.EmergencyFlag,
                                                              EnteredBy = knowledgeBaseResult.EnteredBy,
                                                              RecordType = knowledgeBaseResult.RecordType,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiKnowledgeBaseResult with the same property list. The Board name and
        /// BoardId are copied side by side, as are ServiceType, ServiceSubType and ServiceItem, and
        /// EmergencyFlag, EnteredBy and RecordType pass through unchanged, so filtering on any of
        /// them gives the same answer on either side of the conversion.
        /// </summary>
        internal KnowledgeBaseResult GetLocalKnowledgeBaseResult(ServiceTicketApiService.KnowledgeBaseResult knowledgeBaseResult)
        {
            // Null in, null out, before any property is touched.
            if (knowledgeBaseResult == null) return null;
            // ClosedFlag and ClosedBy are copied separately from ClosedDate; none of the three is
            // set or cleared because of the others.
            return new KnowledgeBaseResult()
                                 {
                                     TicketId = knowledgeBaseResult.TicketId,
                                     CompanyName = knowledgeBaseResult.CompanyName,
                                     ContactName = knowledgeBaseResult.ContactName,
                                     AddressLine1 = knowledgeBaseResult.AddressLine1,
                                     AddressLine2 = knowledgeBaseResult.AddressLine2,
                                     City = knowledgeBaseResult.City,
                                     StateIdentifier = knowledgeBaseResult.StateIdentifier,
                                     Zip = knowledgeBaseResult.Zip,
                                     Country = knowledgeBaseResult.Country,
                                     Board = knowledgeBaseResult.Board,
                                     TicketStatus = knowledgeBaseResult.TicketStatus,
                                     StatusName = knowledgeBaseResult.StatusName,
                                     ClosedFlag = knowledgeBaseResult.ClosedFlag,
                                     Type = knowledgeBaseResult.Type,
                                     ServiceType = knowledgeBaseResult.ServiceType,
                                     ServiceSubType = knowledgeBaseResult.ServiceSubType,
                                     ServiceItem = knowledgeBaseResult.ServiceItem,
                                     Priority = knowledgeBaseResult.Priority,
                                     Location = knowledgeBaseResult.Location,
                                     Source = knowledgeBaseResult.Source,
                                     Summary = knowledgeBaseResult.Summary,
                                     DetailDescription = knowledgeBaseResult.DetailDescription,
                                     InternalDescription = knowledgeBaseResult.InternalDescription,
                                     ResolutionDescription = knowledgeBaseResult.ResolutionDescription,
                                     EnteredDate = knowledgeBaseResult.EnteredDate,
                                     LastUpdated = knowledgeBaseResult.LastUpdated,
                                     RequiredDate = knowledgeBaseResult.RequiredDate,
                                     ClosedDate = knowledgeBaseResult.ClosedDate,
                                     SiteName = knowledgeBaseResult.SiteName,
                                     BudgetHours = knowledgeBaseResult.BudgetHours,
                                     ActualHours = knowledgeBaseResult.ActualHours,
                                     Approved = knowledgeBaseResult.Approved,
                                     BoardId = knowledgeBaseResult.BoardId,
                                     ClosedBy = knowledgeBaseResult.ClosedBy,
                                     CompanyId = knowledgeBaseResult.CompanyId,
                                     ContactId = knowledgeBaseResult.ContactId,
                                     UpdatedBy = knowledgeBaseResult.UpdatedBy,
                                     EmergencyFlag = knowledgeBaseResult.EmergencyFlag,
                                     EnteredBy = knowledgeBaseResult.EnteredBy,
                                     RecordType = knowledgeBaseResult.RecordType,
                                 };
        }
        
        /// <summary>
        /// Builds a new service TicketProduct from a local one in two stages: first all scalar
        /// values by name, then, when the local product has bundle components, a new list filled
        /// through GetApiComponent. The result and its BundleComponents list are both new objects,
        /// and each list entry is a new component returned by GetApiComponent, so adding or
        /// removing entries on the returned list leaves ticketProduct.BundleComponents as it was.
        /// </summary>
        internal ServiceTicketApiService.TicketProduct GetApiTicketProduct(TicketProduct ticketProduct, ServiceTicketApiService.TicketProduct api2TicketProduct)
        {
            // A null product returns null at once, so neither the scalar fields nor the bundle
            // list are examined.
            if (ticketProduct == null) return null;
            // The product is created empty and then filled field by field; the bundle list is
            // handled after all scalar fields, in the same order GetLocalTicketProduct uses.
            var apiTicketProduct =new ServiceTicketApiService.TicketProduct();
                                                          // Id and the link ids that follow, ForecastDetailId,
                                                          // TicketId, ProjectId, InvoiceId and SalesOrderId,
                                                          // are copied without any check that they point to
                                                          // existing records.
                                                          apiTicketProduct.Id = ticketProduct.Id;
                                                          // Dropship and SpecialOrder are independent flags
                                                          // here; if both are true on the local product, both
                                                          // are true on the copy.
                                                          apiTicketProduct.Dropship = ticketProduct.Dropship;
                                                          apiTicketProduct.SpecialOrder = ticketProduct.SpecialOrder;
                                                          apiTicketProduct.ForecastDetailId = ticketProduct.ForecastDetailId;
                                                          apiTicketProduct.TicketId = ticketProduct.TicketId;
                                                          apiTicketProduct.ProjectId = ticketProduct.ProjectId;
                                                          apiTicketProduct.InvoiceId = ticketProduct.InvoiceId;
                                                          apiTicketProduct.SalesOrderId = ticketProduct.SalesOrderId;
                                                          // Invoice is copied next to InvoiceId without any
                                                          // cross-check between the two values.
                                                          apiTicketProduct.Invoice = ticketProduct.Invoice;
                                                          // Taxable and Billable are copied as given; neither
                                                          // flag changes Price or Cost during the conversion.
                                                          apiTicketProduct.Taxable = ticketProduct.Taxable;
                                                          apiTicketProduct.Billable = ticketProduct.Billable;
                                                          // Price, Cost and Quantity are copied individually
                                                          // and no total or margin is calculated, so a source
                                                          // with Price 10, Cost 6 and Quantity 3 gives a copy
                                                          // holding exactly 10, 6 and 3, and any extended
                                                          // amount must be worked out by the reader.
                                                          apiTicketProduct.Price = ticketProduct.Price;
                                                          apiTicketProduct.Cost = ticketProduct.Cost;
                                                          apiTicketProduct.Quantity = ticketProduct.Quantity;
                                                          // QuantityCancelled is kept as its own value and is
                                                          // not subtracted from Quantity, so Quantity 5 with
                                                          // QuantityCancelled 2 stays 5 and 2 on the copy.
                                                          apiTicketProduct.QuantityCancelled = ticketProduct.QuantityCancelled;
                                                          apiTicketProduct.ItemId = ticketProduct.ItemId;
                                                          apiTicketProduct.Description = ticketProduct.Description;
                                                          apiTicketProduct.ShortDescription = ticketProduct.ShortDescription;
                                                          apiTicketProduct.OpportunityId = ticketProduct.OpportunityId;
                                                          // Warehouse and Bin are copied as given; the mapper
                                                          // does not check that the bin belongs to the
                                                          // warehouse.
                                                          apiTicketProduct.Warehouse = ticketProduct.Warehouse;
                                                          apiTicketProduct.Bin = ticketProduct.Bin;
                                                          // QuoteNumber and QuoteName travel together with
                                                          // OpportunityId as plain values.
                                                          apiTicketProduct.QuoteNumber = ticketProduct.QuoteNumber;
                                                          apiTicketProduct.QuoteName = ticketProduct.QuoteName;
                                                          apiTicketProduct.LocationId = ticketProduct.LocationId;
                                                          apiTicketProduct.BusinessUnitId = ticketProduct.BusinessUnitId;
                                                          // IsPhaseProduct is copied as a flag and does not
                                                          // affect which other fields are copied.
                                                          apiTicketProduct.IsPhaseProduct = ticketProduct.IsPhaseProduct;
                                                          // SequenceNumber is copied without renumbering, so
                                                          // ordering products by SequenceNumber gives the same
                                                          // order on the service side as locally.
                                                          apiTicketProduct.SequenceNumber = ticketProduct.SequenceNumber;
                                                          // The bundle list is created only when the source
                                                          // list exists and has at least one entry. With a
                                                          // null or empty source list the target's
                                                          // BundleComponents is left at whatever the new
                                                          // TicketProduct holds after construction, so a null
                                                          // source list and an empty one produce the same
                                                          // result.
                                                          if(ticketProduct.BundleComponents != null && ticketProduct.BundleComponents.Count > 0)
                                                          {
                                                              // A new list receives the converted components, so
                                                              // the returned product never shares a list instance
                                                              // with ticketProduct.
                                                              apiTicketProduct.BundleComponents = new List<ServiceTicketApiService.Component>();
                                                              // Entries are visited in the source list's
                                                              // enumeration order and each is added once, so the
                                                              // target list has the same count and order as the
                                                              // source.
                                                              foreach(var component in ticketProduct.BundleComponents)
                                                              {
                                                                  // Each entry goes through GetApiComponent, which
                                                                  // returns null for a null entry, so a source list of
                                                                  // A, null, B becomes a three-entry list holding
                                                                  // converted A, null and converted B rather than
                                                                  // dropping the null. A new empty Component is passed
                                                                  // as the second argument on each iteration.
                                                                  apiTicketProduct.BundleComponents.Add(GetApiComponent(component, new ServiceTicketApiService.Component()));
                                                              }
                                                          }
            // The returned product always has its scalar fields set, and has BundleComponents set
            // only when the source had at least one component.
            return apiTicketProduct;
        }
        
        /// <summary>
        /// Mirror of GetApiTicketProduct: copies the same scalar properties from a service
        /// TicketProduct into a new local one and rebuilds the bundle list through
        /// GetLocalComponent. Because the two methods copy the same set, a product sent through
        /// both keeps its scalar values and the values of its bundle entries, although the product,
        /// the list and each entry are new objects after each step.
        /// </summary>
        internal TicketProduct GetLocalTicketProduct(ServiceTicketApiService.TicketProduct ticketProduct)
        {
            // A null service product maps to null, matching the API direction.
            if (ticketProduct == null) return null;
            // No assignment below reads a property of the target, so the order of the scalar
            // assignments has no effect on the result.
            var localTicketProduct =new TicketProduct();
                                 // Id and the link ids are copied as bare numbers; no record
                                 // behind them is loaded.
                                 localTicketProduct.Id = ticketProduct.Id;
                                 localTicketProduct.Dropship = ticketProduct.Dropship;
                                 localTicketProduct.SpecialOrder = ticketProduct.SpecialOrder;
                                 localTicketProduct.ForecastDetailId = ticketProduct.ForecastDetailId;
                                 localTicketProduct.TicketId = ticketProduct.TicketId;
                                 localTicketProduct.ProjectId = ticketProduct.ProjectId;
                                 localTicketProduct.InvoiceId = ticketProduct.InvoiceId;
                                 localTicketProduct.SalesOrderId = ticketProduct.SalesOrderId;
                                 localTicketProduct.Invoice = ticketProduct.Invoice;
                                 localTicketProduct.Taxable = ticketProduct.Taxable;
                                 localTicketProduct.Billable = ticketProduct.Billable;
                                 // Price and Cost arrive exactly as the service object holds them;
                                 // no rounding or currency handling happens here.
                                 localTicketProduct.Price = ticketProduct.Price;
                                 localTicketProduct.Cost = ticketProduct.Cost;
                                 // Quantity and QuantityCancelled stay separate values, as in
                                 // GetApiTicketProduct, so a net quantity has to be worked out by
                                 // the code reading them.
                                 localTicketProduct.Quantity = ticketProduct.Quantity;
                                 localTicketProduct.QuantityCancelled = ticketProduct.QuantityCancelled;
                                 localTicketProduct.ItemId = ticketProduct.ItemId;
                                 localTicketProduct.Description = ticketProduct.Description;
                                 localTicketProduct.ShortDescription = ticketProduct.ShortDescription;
                                 localTicketProduct.OpportunityId = ticketProduct.OpportunityId;
                                 localTicketProduct.Warehouse = ticketProduct.Warehouse;
                                 localTicketProduct.Bin = ticketProduct.Bin;
                                 localTicketProduct.QuoteNumber = ticketProduct.QuoteNumber;
                                 localTicketProduct.QuoteName = ticketProduct.QuoteName;
                                 localTicketProduct.LocationId = ticketProduct.LocationId;
                                 localTicketProduct.BusinessUnitId = ticketProduct.BusinessUnitId;
                                 localTicketProduct.IsPhaseProduct = ticketProduct.IsPhaseProduct;
                                 // SequenceNumber is taken over unchanged, keeping the service
                                 // ordering of products.
                                 localTicketProduct.SequenceNumber = ticketProduct.SequenceNumber;
                                 // A service product whose BundleComponents is null or holds zero
                                 // entries leaves the local list unassigned, so code reading
                                 // localTicketProduct.BundleComponents must cope with the value
                                 // set by the TicketProduct constructor in that case.
                                 if(ticketProduct.BundleComponents != null && ticketProduct.BundleComponents.Count > 0)
                                 {
                                     // A new local list is created for the converted entries
                                     // instead of reusing the service list.
                                     localTicketProduct.BundleComponents = new List<Component>();
                                     // The loop keeps the source enumeration order and adds
                                     // exactly one entry per source entry.
                                     foreach(var component in ticketProduct.BundleComponents)
                                     {
                                         // GetLocalComponent maps a null entry to null, so nulls
                                         // keep their positions; two components with
                                         // SequenceNumber 1 and 2 appear in the local list as
                                         // their conversions in that same order.
                                         localTicketProduct.BundleComponents.Add(GetLocalComponent(component));
                                     }
                                 }
            // The finished local product is returned; its BundleComponents is assigned only when
            // the service product had components.
            return localTicketProduct;
        }
        
        /// <summary>
        /// Same procedure as GetApiTicketProduct applied to ProductItem: the identical set of
        /// scalar properties is copied and BundleComponents is rebuilt through GetApiComponent
        /// under the same condition. The four product mappers copy one shared set of properties, so
        /// a property added to one of them has to be added to the other three to keep ProductItem
        /// and TicketProduct conversions in step.
        /// </summary>
        internal ServiceTicketApiService.ProductItem GetApiProductItem(ProductItem productItem, ServiceTicketApiService.ProductItem api2ProductItem)
        {
            // A null item returns null, so no bundle list is examined.
            if (productItem == null) return null;
            // The item is created empty and filled field by field, with the bundle list handled
            // last.
            var apiProductItem =new ServiceTicketApiService.ProductItem();
                                                          apiProductItem.Id = productItem.Id;
                                                          apiProductItem.Dropship = productItem.Dropship;
                                                          apiProductItem.SpecialOrder = productItem.SpecialOrder;
                                                          apiProductItem.ForecastDetailId = productItem.ForecastDetailId;
                                                          apiProductItem.TicketId = productItem.TicketId;
                                                          apiProductItem.ProjectId = productItem.ProjectId;
                                                          apiProductItem.InvoiceId = productItem.InvoiceId;
                                                          apiProductItem.SalesOrderId = productItem.SalesOrderId;
                                                          apiProductItem.Invoice = productItem.Invoice;
                                                          apiProductItem.Taxable = productItem.Taxable;
                                                          apiProductItem.Billable = productItem.Billable;
                                                          // Price, Cost and Quantity are copied individually;
                                                          // an item with Price 4 and Quantity 2 carries 4 and
                                                          // 2, not 8.
                                                          apiProductItem.Price = productItem.Price;
                                                          apiProductItem.Cost = productItem.Cost;
                                                          apiProductItem.Quantity = productItem.Quantity;
                                                          apiProductItem.QuantityCancelled = productItem.QuantityCancelled;
                                                          apiProductItem.ItemId = productItem.ItemId;
                                                          apiProductItem.Description = productItem.Description;
                                                          apiProductItem.ShortDescription = productItem.ShortDescription;
                                                          apiProductItem.OpportunityId = productItem.OpportunityId;
                                                          apiProductItem.Warehouse = productItem.Warehouse;
                                                          apiProductItem.Bin = productItem.Bin;
                                                          apiProductItem.QuoteNumber = productItem.QuoteNumber;
                                                          apiProductItem.QuoteName = productItem.QuoteName;
                                                          apiProductItem.LocationId = productItem.LocationId;
                                                          apiProductItem.BusinessUnitId = productItem.BusinessUnitId;
                                                          apiProductItem.IsPhaseProduct = productItem.IsPhaseProduct;
                                                          apiProductItem.SequenceNumber = productItem.SequenceNumber;
                                                          // As with ticket products, a null or empty source
                                                          // list leaves the target BundleComponents at its
                                                          // constructed value, so empty and null lists are not
                                                          // told apart on the result.
                                                          if(productItem.BundleComponents != null && productItem.BundleComponents.Count > 0)
                                                          {
                                                              // A new service list is created so the item returned
                                                              // shares no list with productItem.
                                                              apiProductItem.BundleComponents = new List<ServiceTicketApiService.Component>();
                                                              foreach(var component in productItem.BundleComponents)
                                                              {
                                                                  // Each entry is converted by GetApiComponent with a
                                                                  // fresh empty Component as second argument; null
                                                                  // entries stay null and keep their positions.
                                                                  apiProductItem.BundleComponents.Add(GetApiComponent(component, new ServiceTicketApiService.Component()));
                                                              }
                                                          }
            // Returned with all scalar fields copied and the bundle list present only when the
            // source had entries.
            return apiProductItem;
        }
        
        /// <summary>
        /// Reverse of GetApiProductItem: fills a new local ProductItem from a service one with the
        /// same scalar properties and rebuilds any bundle list through GetLocalComponent.
        /// </summary>
        internal ProductItem GetLocalProductItem(ServiceTicketApiService.ProductItem productItem)
        {
            // Null service item gives a null local item.
            if (productItem == null) return null;
            // Scalar assignments are independent of one another, so their order does not change
            // the result.
            var localProductItem =new ProductItem();
                                 localProductItem.Id = productItem.Id;
                                 localProductItem.Dropship = productItem.Dropship;
                                 localProductItem.SpecialOrder = productItem.SpecialOrder;
                                 localProductItem.ForecastDetailId = productItem.ForecastDetailId;
                                 localProductItem.TicketId = productItem.TicketId;
                                 localProductItem.ProjectId = productItem.ProjectId;
                                 localProductItem.InvoiceId = productItem.InvoiceId;
                                 localProductItem.SalesOrderId = productItem.SalesOrderId;
                                 localProductItem.Invoice = productItem.Invoice;
                                 localProductItem.Taxable = productItem.Taxable;
                                 localProductItem.Billable = productItem.Billable;
                                 localProductItem.Price = productItem.Price;
                                 localProductItem.Cost = productItem.Cost;
                                 localProductItem.Quantity = productItem.Quantity;
                                 localProductItem.QuantityCancelled = productItem.QuantityCancelled;
                                 localProductItem.ItemId = productItem.ItemId;
                                 localProductItem.Description = productItem.Description;
                                 localProductItem.ShortDescription = productItem.ShortDescription;
                                 localProductItem.OpportunityId = productItem.OpportunityId;
                                 localProductItem.Warehouse = productItem.Warehouse;
                                 localProductItem.Bin = productItem.Bin;
                                 localProductItem.QuoteNumber = productItem.QuoteNumber;
                                 localProductItem.QuoteName = productItem.QuoteName;
                                 localProductItem.LocationId = productItem.LocationId;
                                 localProductItem.BusinessUnitId = productItem.BusinessUnitId;
                                 localProductItem.IsPhaseProduct = productItem.IsPhaseProduct;
                                 localProductItem.SequenceNumber = productItem.SequenceNumber;
                                 // A service item with a null or empty bundle list leaves the
                                 // local BundleComponents unassigned, the same rule as in the
                                 // other product mappers.
                                 if(productItem.BundleComponents != null && productItem.BundleComponents.Count > 0)
                                 {
                                     // A new local list is created for the converted components.
                                     localProductItem.BundleComponents = new List<Component>();
                                     foreach(var component in productItem.BundleComponents)
                                     {
                                         // Each component is converted by GetLocalComponent in
                                         // source order; a null entry stays a null entry at the
                                         // same index.
                                         localProductItem.BundleComponents.Add(GetLocalComponent(component));
                                     }
                                 }
            // The completed local item is returned, never the service object passed in.
            return localProductItem;
        }
        
        /// <summary>
        /// Converts one bundle component to the service type; GetApiTicketProduct and
        /// GetApiProductItem call it for each entry of a bundle list. The Hide flags HidePrice,
        /// HideItemId, HideDescription and HideQuantity are copied as data only: Price, ItemId,
        /// Description and Quantity are still copied even when the matching Hide flag is set.
        /// </summary>
        internal ServiceTicketApiService.Component GetApiComponent(Component component, ServiceTicketApiService.Component api2Component)
        {
            // A null component yields null, which is how null entries survive in the bundle lists
            // built by the product mappers.
            if (component == null) return null;
            // ParentId and ProductId are copied as bare values; no check is made that ParentId
            // matches the product whose list holds this component. Inactive and Serialized pass
            // through unchanged.
            return new ServiceTicketApiService.Component()
                                                          {
                                                              Id = component.Id,
                                                              SequenceNumber = component.SequenceNumber,
                                                              ParentId = component.ParentId,
                                                              Quantity = component.Quantity,
                                                              ProductId = component.ProductId,
                                                              ItemId = component.ItemId,
                                                              HidePrice = component.HidePrice,
                                                              HideItemId = component.HideItemId,
                                                              HideDescription = component.HideDescription,
                                                              HideQuantity = component.HideQuantity,
                                                              Warehouse = component.Warehouse,
                                                              Bin = component.Bin,
                                                              ItemIdentifier = component.ItemIdentifier,
                                                              Description = component.Description,
                                                              Cost = component.Cost,
                                                              Price = component.Price,
                                                              Taxable = component.Taxable,
                                                              Inactive = component.Inactive,
                                                              Serialized = component.Serialized,
                                                          };
        }
        
        /// <summary>
        /// Inverse of GetApiComponent with the same nineteen properties, called for each entry by
        /// GetLocalTicketProduct and GetLocalProductItem. ItemId and ItemIdentifier are both copied
        /// and neither is derived from the other.
        /// </summary>
        internal Component GetLocalComponent(ServiceTicketApiService.Component component)
        {
            // Null maps to null, so a null entry in a service bundle list stays null in the local
            // list.
            if (component == null) return null;
            // Cost and Price of a component are copied individually; the component Quantity is not
            // multiplied into them, so a component with Price 3 and Quantity 4 keeps Price 3.
            return new Component()
                                 {
                                     Id = component.Id,
                                     SequenceNumber = component.SequenceNumber,
                                     ParentId = component.ParentId,
                                     Quantity = component.Quantity,
                                     ProductId = component.ProductId,
                                     ItemId = component.ItemId,
                                     HidePrice = component.HidePrice,
                                     HideItemId = component.HideItemId,
                                     HideDescription = component.HideDescription,
                                     HideQuantity = component.HideQuantity,
                                     Warehouse = component.Warehouse,
                                     Bin = component.Bin,
                                     ItemIdentifier = component.ItemIdentifier,
                                     Description = component.Description,
                                     Cost = component.Cost,
                                     Price = component.Price,
                                     Taxable = component.Taxable,
                                     Inactive = component.Inactive,
                                     Serialized = component.Serialized,
                                 };
        }
    }

    internal partial class MappingHelper
    {
        /// <summary>
        /// Wraps a local version record in a new SystemApiService object by copying its two values,
        /// Version and IsCloud. Version is assigned as is, with no parsing, comparison or
        /// formatting.
        /// </summary>
        internal SystemApiService.VelriRenVersionInfo GetApiVelriRenVersionInfo(VelriRenVersionInfo velriRenVersionInfo, SystemApiService.VelriRenVersionInfo api2VelriRenVersionInfo)
        {
            // A null version record maps to null.
            if (velriRenVersionInfo == null) return null;
            // IsCloud is copied straight across; nothing here decides it from Version.
            return new SystemApiService.VelriRenVersionInfo()
                                                          {
                                                              Version = velriRenVersionInfo.Version,
                                                              IsCloud = velriRenVersionInfo.IsCloud,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiVelriRenVersionInfo: reads Version and IsCloud from the service object
        /// into a new local record, so both values survive a round trip unchanged.
        /// </summary>
        internal VelriRenVersionInfo GetLocalVelriRenVersionInfo(SystemApiService.VelriRenVersionInfo velriRenVersionInfo)
        {
            // A null service record returns null before any property is read.
            if (velriRenVersionInfo == null) return null;
            // Both properties are set by the initializer after construction, replacing any
            // constructor defaults.
            return new VelriRenVersionInfo()
                                 {
                                     Version = velriRenVersionInfo.Version,
                                     IsCloud = velriRenVersionInfo.IsCloud,
                                 };
        }
    }

    internal partial class MappingHelper
    {
        /// <summary>
        /// Copies a local time entry into a new TimeEntryApiService.TimeEntry. DateStart,
        /// TimeStart, TimeEnd and ActualHours are four separate values that nothing here checks
        /// against one another, so an entry from 09:00 to 11:00 with ActualHours 1.5 is sent with
        /// those exact values. Overnight is copied as a flag, not worked out from TimeEnd being
        /// earlier than TimeStart.
        /// </summary>
        internal TimeEntryApiService.TimeEntry GetApiTimeEntry(TimeEntry timeEntry, TimeEntryApiService.TimeEntry api2TimeEntry)
        {
            // A null entry maps to null, so no service object is created for it.
            if (timeEntry == null) return null;
            // The three AddNotesTo flags, HoursBilled and HoursDeduct pass through unchanged;
            // ResponseMessage, LastUpdated, LastUpdatedUTC and UpdatedBy are also copied from the
            // local entry rather than filled in here.
            return new TimeEntryApiService.TimeEntry()
                                                          {
                                                              Id = timeEntry.Id,
                                                              Notes = timeEntry.Notes,
                                                              DateStart = timeEntry.DateStart,
                                                              TimeStart = timeEntry.TimeStart,
                                                              TimeEnd = timeEntry.TimeEnd,
                                                              ActualHours = timeEntry.ActualHours,
                                                              MemberIdentifier = timeEntry.MemberIdentifier,
                                                              WorkType = timeEntry.WorkType,
                                                              WorkRole = timeEntry.WorkRole,
                                                              InternalNotes = timeEntry.InternalNotes,
                                                              ResponseMessage = timeEntry.ResponseMessage,
                                                              LastUpdatedUTC = timeEntry.LastUpdatedUTC,
                                                              LastUpdated = timeEntry.LastUpdated,
                                                              UpdatedBy = timeEntry.UpdatedBy,
                                                              HoursBilled = timeEntry.HoursBilled,
                                                              HoursDeduct = timeEntry.HoursDeduct,
                                                              AgreementId = timeEntry.AgreementId,
                                                              ActivityId = timeEntry.ActivityId,
                                                              ChargeCode = timeEntry.ChargeCode,
                                                              Overnight = timeEntry.Overnight,
                                                              TicketId = timeEntry.TicketId,
                                                              AddNotesToDetailDescription = timeEntry.AddNotesToDetailDescription,
                                                              AddNotesToInternalAnalysis = timeEntry.AddNotesToInternalAnalysis,
                                                              AddNotesToResolution = timeEntry.AddNotesToResolution,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiTimeEntry over the same set of properties, so a time entry mapped from
        /// the service type and back keeps every one of them. LastUpdated and LastUpdatedUTC arrive
        /// as two values and neither is derived from the other.
        /// </summary>
        internal TimeEntry GetLocalTimeEntry(TimeEntryApiService.TimeEntry timeEntry)
        {
            // Null input returns null before any property is read.
            if (timeEntry == null) return null;
            // ChargeCode, ActivityId, AgreementId and TicketId are plain copies; an entry may
            // carry several of them at once, and the mapper neither chooses between them nor
            // clears any.
            return new TimeEntry()
                                 {
                                     Id = timeEntry.Id,
                                     Notes = timeEntry.Notes,
                                     DateStart = timeEntry.DateStart,
                                     TimeStart = timeEntry.TimeStart,
                                     TimeEnd = timeEntry.TimeEnd,
                                     ActualHours = timeEntry.ActualHours,
                                     MemberIdentifier = timeEntry.MemberIdentifier,
                                     WorkType = timeEntry.WorkType,
                                     WorkRole = timeEntry.WorkRole,
                                     InternalNotes = timeEntry.InternalNotes,
                                     ResponseMessage = timeEntry.ResponseMessage,
                                     LastUpdatedUTC = timeEntry.LastUpdatedUTC,
                                     LastUpdated = timeEntry.LastUpdated,
                                     UpdatedBy = timeEntry.UpdatedBy,
                                     HoursBilled = timeEntry.HoursBilled,
                                     HoursDeduct = timeEntry.HoursDeduct,
                                     AgreementId = timeEntry.AgreementId,
                                     ActivityId = timeEntry.ActivityId,
                                     ChargeCode = timeEntry.ChargeCode,
                                     Overnight = timeEntry.Overnight,
                                     TicketId = timeEntry.TicketId,
                                     AddNotesToDetailDescription = timeEntry.AddNotesToDetailDescription,
                                     AddNotesToInternalAnalysis = timeEntry.AddNotesToInternalAnalysis,
                                     AddNotesToResolution = timeEntry.AddNotesToResolution,
                                 };
        }
        
        /// <summary>
        /// Copies a local time entry search result into a new service TimeEntryFindResult.
        /// HoursActual, HoursInvoiced, HoursBilled, HoursDeduct and HourlyRate are copied one by
        /// one and no amount is computed, so a row with HoursBilled 2 and HourlyRate 90 does not
        /// gain a value of 180 here. The time fields are named StartDate, StartTime and EndTime,
        /// unlike the DateStart, TimeStart and TimeEnd of TimeEntry, and this mapper uses the
        /// search-result names on both sides.
        /// </summary>
        internal TimeEntryApiService.TimeEntryFindResult GetApiTimeEntryFindResult(TimeEntryFindResult timeEntryFindResult, TimeEntryApiService.TimeEntryFindResult api2TimeEntryFindResult)
        {
            // A null search result maps to null.
            if (timeEntryFindResult == null) return null;
            // MemberName and MemberIdentifier are copied side by side; the name is not looked up
            // from the identifier. BillableOption and InvoiceNumber pass through unchanged.
            return new TimeEntryApiService.TimeEntryFindResult()
                                                          {
                                                              Id = timeEntryFindResult.Id,
                                                              MemberName = timeEntryFindResult.MemberName,
                                                              MemberIdentifier = timeEntryFindResult.MemberIdentifier,
                                                              StartDate = timeEntryFindResult.StartDate,
                                                              StartTime = timeEntryFindResult.StartTime,
                                                              EndTime = timeEntryFindResult.EndTime,
                                                              HoursActual = timeEntryFindResult.HoursActual,
                                                              HoursInvoiced = timeEntryFindResult.HoursInvoiced,
                                                              HourlyRate = timeEntryFindResult.HourlyRate,
                                                              Notes = timeEntryFindResult.Notes,
                                                              InternalNotes = timeEntryFindResult.InternalNotes,
                                                              TicketId = timeEntryFindResult.TicketId,
                                                              WorkRole = timeEntryFindResult.WorkRole,
                                                              WorkType = timeEntryFindResult.WorkType,
                                                              BillableOption = timeEntryFindResult.BillableOption,
                                                              InvoiceNumber = timeEntryFindResult.InvoiceNumber,
                                                              HoursBilled = timeEntryFindResult.HoursBilled,
                                                              HoursDeduct = timeEntryFindResult.HoursDeduct,
                                                              AgreementId = timeEntryFindResult.AgreementId,
                                                              UpdatedBy = timeEntryFindResult.UpdatedBy,
                                                              LastUpdated = timeEntryFindResult.LastUpdated,
                                                          };
        }
        
        /// <summary>
        /// Reverse of GetApiTimeEntryFindResult over the same properties, turning a service search
        /// row into a local one with every value carried across unchanged.
        /// </summary>
        internal TimeEntryFindResult GetLocalTimeEntryFindResult(TimeEntryApiService.TimeEntryFindResult timeEntryFindResult)
        {
            // Null stays null, so converting a list of rows element by element keeps null entries
            // in place.
            if (timeEntryFindResult == null) return null;
            // WorkRole and WorkType keep the service values as they are, and LastUpdated and
            // UpdatedBy describe the source row and are not refreshed by the conversion.
            return new TimeEntryFindResult()
                                 {
                                     Id = timeEntryFindResult.Id,
                                     MemberName = timeEntryFindResult.MemberName,
                                     MemberIdentifier = timeEntryFindResult.MemberIdentifier,
                                     StartDate = timeEntryFindResult.StartDate,
                                     StartTime = timeEntryFindResult.StartTime,
                                     EndTime = timeEntryFindResult.EndTime,
                                     HoursActual = timeEntryFindResult.HoursActual,
                                     HoursInvoiced = timeEntryFindResult.HoursInvoiced,
                                     HourlyRate = timeEntryFindResult.HourlyRate,
                                     Notes = timeEntryFindResult.Notes,
                                     InternalNotes = timeEntryFindResult.InternalNotes,
                                     TicketId = timeEntryFindResult.TicketId,
                                     WorkRole = timeEntryFindResult.WorkRole,
                                     WorkType = timeEntryFindResult.WorkType,
                                     BillableOption = timeEntryFindResult.BillableOption,
                                     InvoiceNumber = timeEntryFindResult.InvoiceNumber,
                                     HoursBilled = timeEntryFindResult.HoursBilled,
                                     HoursDeduct = timeEntryFindResult.HoursDeduct,
                                     AgreementId = timeEntryFindResult.AgreementId,
                                     UpdatedBy = timeEntryFindResult.UpdatedBy,
                                     LastUpdated = timeEntryFindResult.LastUpdated,
                                 };
        }
    }
}
