/*
 * Converts between Act history records and Quaberia History objects in both directions, and finds
 * the histories linked to a contact, company, group or opportunity. Reading builds a fresh
 * Quaberia object field by field through the base class mapper. It pulls linked contacts, groups,
 * companies and opportunities through peer API objects, each filtered by its own linked export
 * setting. Writing resolves the history type and result, reconciles each link list through the
 * base class and the peer API, then maps dates, attachment, record manager, details, regarding and
 * privacy. The peer API setters must be assigned before either populate method runs, because both
 * call through those fields without a null check.
 */
extern alias ActFramework;
extern alias ActSharedCollections;

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using ActHistory = ActFramework::Act.Framework.Histories.History;
using ActHistoryList = ActFramework::Act.Framework.Histories.HistoryList;
using ActHistorySortCriteria = ActFramework::Act.Framework.Histories.HistorySortCriteria;
using ActHistoryType = ActFramework::Act.Framework.Histories.HistoryType;
using ActAggregationType = ActFramework::Act.Framework.ComponentModel.AggregationType;

using ActContact = ActFramework::Act.Framework.Contacts.Contact;
using ActContactList = ActFramework::Act.Framework.Contacts.ContactList;

using ActCompany = ActFramework::Act.Framework.Companies.Company;
using ActCompanyList = ActFramework::Act.Framework.Companies.CompanyList;

using ActGroup = ActFramework::Act.Framework.Groups.Group;
using ActGroupList = ActFramework::Act.Framework.Groups.GroupList;

using ActOpportunity = ActFramework::Act.Framework.Opportunities.Opportunity;
using ActOpportunityList = ActFramework::Act.Framework.Opportunities.OpportunityList;

using SortCriteria = ActSharedCollections::Act.Shared.Collections.SortCriteria;

using ActFramework::Act.Framework;
using ActFramework::Act.Framework.ComponentModel;

using QuaberiaHistory = Quaberia.Act.Objects.History;
using ContactLink = Quaberia.Act.Objects.ContactLink;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// This class maps Act histories to and from Quaberia History objects, together with their links
    /// to contacts, companies, groups and opportunities. It also loads the histories of a linked
    /// record that were edited since the export cutoff.
    /// </summary>
    public class QuaberiaActHistoryApi : QuaberiaActApiLinkableBase<QuaberiaHistory, ActHistory, ActHistoryList>
    {
        private const string HistoryId = "TBL_HISTORY.HISTORYID";
        /// <summary>
        /// Column name of the history edit date. GetActRecords resolves it to a field descriptor
        /// and filters histories by when they were last edited.
        /// </summary>
        private const string HistoryEditDate = "TBL_HISTORY.EDITDATE";
        /// <summary>
        /// Peer APIs used to read and write each kind of link. They stay null until the internal
        /// setters below are called, and both populate methods dereference them directly.
        /// </summary>
        private QuaberiaActContactApi _quaberiaActContactApi;
        private QuaberiaActGroupApi _quaberiaActGroupApi;
        private QuaberiaActCompanyApi _quaberiaActCompanyApi;
        private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;
        /// <summary>
        /// Per-link-type export settings, which default to None in the constructor. Only the read
        /// path passes them on, to RetrieveQuaberiaLinksFromActLinks. The write path reconciles
        /// links without them.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _companyExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _opportunityExportSetting;

        /// <summary>
        /// These setters are write-only, so the peer APIs can be wired to each other after each one
        /// has been constructed.
        /// </summary>
        internal QuaberiaActContactApi QuaberiaActContactApi { set => _quaberiaActContactApi = value; }
        internal QuaberiaActCompanyApi QuaberiaActCompanyApi { set => _quaberiaActCompanyApi = value; }
        internal QuaberiaActGroupApi QuaberiaActGroupApi { set => _quaberiaActGroupApi = value; }
        internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi { set => _quaberiaActOpportunityApi = value; }

        /// <summary>
        /// Passes the Act history field descriptors to the base class along with the export
        /// setting. The four link settings are optional, and any the caller leaves out stay None
        /// for the read-side link retrieval.
        /// </summary>
        internal QuaberiaActHistoryApi(
            ActFramework::Act.Framework.ActFramework actFramework,
            Core.Interfaces.ILog log,
            Core.Interfaces.ITruth truth,
            string activeWorkflowId,
            ExportSetting exportSetting,
            LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None)
                : base(actFramework, log, truth, activeWorkflowId, actFramework.Histories.GetFieldDescriptors(), exportSetting)
        {
            _contactExportSetting = contactExportSetting;
            _companyExportSetting = companyExportSetting;
            _groupExportSetting = groupExportSetting;
            _opportunityExportSetting = opportunityExportSetting;
        }

        /// <summary>
        /// The Quaberia object is not used here. A blank history is created and then filled by
        /// PopulateActTypeFromQuaberiaType.
        /// </summary>
        protected override ActHistory CreateNewActType(QuaberiaHistory quaberiaType)
        {
            return _actFramework.Histories.CreateHistory();
        }

        protected override void UpdateActType(ActHistory actType)
        {
            // Commits the property changes made on the history object by calling its own Update
            // method.
            actType.Update();
        }

        public override Guid GetIdFromActType(ActHistory actType)
        {
            return actType.ID;
        }

        protected override void DeleteActType(ActHistory actType)
        {
            // Deletion goes through the framework's history manager, not through the history
            // object.
            _actFramework.Histories.DeleteHistory(actType);
        }

        public override List<ActHistory> GetListOfActType(Guid[] ids)
        {
            return new List<ActHistory>();
        }

        /// <summary>
        /// Read direction: each Act field is copied into a new Quaberia History through the shared
        /// mapper, which receives getters and setters for both sides. The Type comes from the
        /// history type name, and Result is not filled here.
        /// </summary>
        protected override QuaberiaHistory PopulateQuaberiaTypeFromActType(ActHistory actType)
        {
            // create a new instance of the type, to be returned by the function
            var rtnVal = new QuaberiaHistory();

            // setActValue is null here, so the mapping only reads the type name. Writing the type
            // goes through the Type and Result lookup in PopulateActTypeFromQuaberiaType.
            MapQuaberiaValueToActValue(
                getActValue: () => actType.HistoryType.Name,
                setActValue: null,
                getQuaberiaValue: () => rtnVal.Type,
                setQuaberiaValue: (string value) => rtnVal.Type = value,
                fieldName: $"{nameof(QuaberiaHistory.Type)}",
                quaberiaObject: rtnVal
            );

            // The contact API is given this history as the linked record and returns its contacts.
            // These are added to Contacts as the contact export setting allows.
            RetrieveQuaberiaLinksFromActLinks<Objects.Contact, Objects.ContactLink, ActContact, ActContactList, ActContactList>(
                quaberiaLinks: rtnVal.Contacts,
                quaberiaLinksRepo: _quaberiaActContactApi, // Retrieving the related contacts
                GetActLinks: () => _quaberiaActContactApi.GetActRecords(actType),
                LinkExportSetting: _contactExportSetting
            );

            // Both start and end are nullable on the Quaberia side and non-nullable DateTime in
            // Act. The field names "Date and Time" and "Duration" are the labels used by the
            // mapper.
            MapQuaberiaValueToActValue(
                getActValue: () => actType.StartTime,
                setActValue: (DateTime value) => actType.StartTime = value,
                getQuaberiaValue: () => rtnVal.HistoryStartDateTime,
                setQuaberiaValue: (DateTime? value) => rtnVal.HistoryStartDateTime = value,
                fieldName: "Date and Time",
                quaberiaObject: rtnVal
            );

            MapQuaberiaValueToActValue(
                getActValue: () => actType.EndTime,
                setActValue: (DateTime value) => actType.EndTime = value,
                getQuaberiaValue: () => rtnVal.HistoryEndTime,
                setQuaberiaValue: (DateTime? value) => rtnVal.HistoryEndTime = value,
                fieldName: "Duration",
                quaberiaObject: rtnVal
            );

            // Attachment is only non-null when a file is attached, so this check keeps the getter
            // from dereferencing null. Without an attachment, rtnVal.Attachment keeps its default.
            if (actType.Attachment != null)
            {
                MapQuaberiaValueToActValue(
                    getActValue: () => actType.Attachment.FileName,
                    setActValue: (string value) => actType.Attachment.FileName = value,
                    getQuaberiaValue: () => rtnVal.Attachment,
                    setQuaberiaValue: (string value) => rtnVal.Attachment = value,
                    fieldName: $"{nameof(QuaberiaHistory.Attachment)}",
                    quaberiaObject: rtnVal
                );
            }

            // Groups, companies and opportunities follow the same pattern as contacts. Each fills
            // its ShareWith list, using its own peer API and export setting.
            RetrieveQuaberiaLinksFromActLinks<Objects.Group, Objects.GroupLink, ActGroup, ActGroupList, ActGroupList>(
                quaberiaLinks: rtnVal.ShareWithGroups,
                quaberiaLinksRepo: _quaberiaActGroupApi, // Retrieving the related groups
                GetActLinks: () => _quaberiaActGroupApi.GetActRecords(actType),
                LinkExportSetting: _groupExportSetting
            );

            RetrieveQuaberiaLinksFromActLinks<Objects.Company, Objects.CompanyLink, ActCompany, ActCompanyList, ActCompanyList>(
                quaberiaLinks: rtnVal.ShareWithCompanies,
                quaberiaLinksRepo: _quaberiaActCompanyApi, // Retrieving the related companies
                GetActLinks: () => _quaberiaActCompanyApi.GetActRecords(actType),
                LinkExportSetting: _companyExportSetting
            );

            RetrieveQuaberiaLinksFromActLinks<Objects.Opportunity, Objects.OpportunityLink, ActOpportunity, ActOpportunityList, ActOpportunityList>(
                quaberiaLinks: rtnVal.ShareWithOpportunities,
                quaberiaLinksRepo: _quaberiaActOpportunityApi, // Retrieving the related opportunities
                GetActLinks: () => _quaberiaActOpportunityApi.GetActRecords(actType),
                LinkExportSetting: _opportunityExportSetting
            );

            // ManageUserID is an Act user ID. It is mapped to a Quaberia ContactLink through the
            // contact API.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(
                getId: () => actType.ManageUserID,
                setId: (Guid id) => actType.ManageUserID = id,
                getQuaberiaLink: () => rtnVal.RecordManager,
                setQuaberiaLink: (ContactLink contactLink) => rtnVal.RecordManager = contactLink,
                quaberiaObject: rtnVal,
                quaberiaLinkName: "Record Manager"
            );

            MapQuaberiaValueToActValue(
                getActValue: () => actType.Regarding,
                setActValue: (string value) => actType.Regarding = value,
                getQuaberiaValue: () => rtnVal.Regarding,
                setQuaberiaValue: (string value) => rtnVal.Regarding = value,
                fieldName: $"{nameof(QuaberiaHistory.Regarding)}",
                quaberiaObject: rtnVal
            );

            // Details is read twice. The raw Act value goes into DetailsRtf unchanged, and the
            // next mapping stores GetPlainText of the same Act value in Details.
            MapQuaberiaValueToActValue(
               getActValue: () => actType.Details,
               setActValue: (string value) => actType.Details = value,
               getQuaberiaValue: () => rtnVal.DetailsRtf,
               setQuaberiaValue: (string value) => rtnVal.DetailsRtf = value,
               fieldName: $"{nameof(QuaberiaHistory.DetailsRtf)}",
               quaberiaObject: rtnVal
           );

            MapQuaberiaValueToActValue(
               getActValue: () => GetPlainText(actType.Details),
               setActValue: (string value) => actType.Details = value,
               getQuaberiaValue: () => rtnVal.Details,
               setQuaberiaValue: (string value) => rtnVal.Details = value,
               fieldName: $"{nameof(QuaberiaHistory.Details)}",
               quaberiaObject: rtnVal
            );

            // IsPrivate is a non-nullable bool in Act but a nullable bool on the Quaberia side.
            MapQuaberiaValueToActValue(
               getActValue: () => actType.IsPrivate,
               setActValue: (bool value) => actType.IsPrivate = value,
               getQuaberiaValue: () => rtnVal.Private,
               setQuaberiaValue: (bool? value) => rtnVal.Private = value,
               fieldName: $"{nameof(QuaberiaHistory.Private)}",
               quaberiaObject: rtnVal
            );
            return rtnVal;
        }

        /// <summary>
        /// Write direction, in a fixed order: type and result, contacts, start time, end time
        /// aligned to the start date, attachment, groups, companies, opportunities, record manager,
        /// then details, regarding and privacy. Most mappings here pass validzRequired false and
        /// the record manager passes required false, whereas the read path leaves those at their
        /// defaults.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaType(
            ActHistory actType,
            QuaberiaHistory quaberiaType
        )
        {

            // When Type is null, the history keeps the type it already has. When Type is set,
            // Result must also match an entry in that type's picklist.
            if (quaberiaType.Type != null)
            {
                ActHistoryType actHistoryType = _actFramework.Histories.GetHistoryType(quaberiaType.Type);
                var picklist = _actFramework.Histories.GetPicklistForHistoryType(actHistoryType);
                // The Result string is searched only in the picklist that belongs to the chosen
                // type. A null return means no match. The exception then stops the whole update
                // before any other history field has been written.
                var itemToLink = picklist.Items.FindByStringValue(quaberiaType.Result, true);
                if (itemToLink == null)
                {
                    throw new Exception("Failed to find specified Result for the provided Type of history");
                }

                // The matched picklist item's ID is stored as the type object's HistoryTypeGuid,
                // and that type object is then assigned to the history, so type and result are set
                // together.
                actHistoryType.HistoryTypeGuid = itemToLink.ID;
                actType.HistoryType = actHistoryType;
            }

            // Reconciles the Quaberia contact links against the history's current contact list and
            // returns the contact IDs to keep. AssignType and the line after it apply those IDs.
            var contactsToKeep = UpdateAndRetrieveNewLinks<Objects.Contact, Objects.ContactLink, ActContact, ActContactList, ActContactList>(
                linkTypeName: "contact",
                quaberiaLinks: quaberiaType.Contacts,
                quaberiaLinksRepo: _quaberiaActContactApi,
                GetActLinks: () => actType.ContactList
            );

            _quaberiaActContactApi.AssignType(
                this,
                actEntityGuid: actType.ID,
                contactsToKeep: contactsToKeep,
                getContactsFromEntity: (ActHistory history) => history.ContactList,
                setContactOnEntity: (ActHistory history, ActContactList contacts) => history.ContactList = contacts,
                contactLookup: (Guid[] contactIds) => _actFramework.Contacts.GetContactsByID(null, contactIds)
            );
            // AssignType finds no history by its id, so the new contacts are set on the history here.
            if (contactsToKeep.Count > 0) actType.ContactList = _actFramework.Contacts.GetContactsByID(null, contactsToKeep.Union(actType.ContactList.Cast<ActContact>().Select(c => c.ID)).ToArray());

            // Start time is mapped first, because the end time below takes its date from
            // quaberiaType.HistoryStartDateTime.
            MapQuaberiaValueToActValue(
               getActValue: () => actType.StartTime,
               setActValue: (DateTime value) => actType.StartTime = value,
               getQuaberiaValue: () => quaberiaType.HistoryStartDateTime,
               setQuaberiaValue: (DateTime? value) => quaberiaType.HistoryStartDateTime = value,
               fieldName: "Date and Time",
               quaberiaObject: quaberiaType
           );

            //Line up the end time with the date
            if (quaberiaType.HistoryStartDateTime.HasValue && quaberiaType.HistoryEndTime.HasValue)
            {
                // Keeps the calendar date of the start and the hour, minute and second of the end;
                // milliseconds are dropped and the result has DateTimeKind Unspecified. Example: a
                // start on day D at 09:00 and an end stored as 10:30 on some other day give day D
                // at 10:30. This must run before the end-time mapping so the aligned value is the
                // one mapped.
                quaberiaType.HistoryEndTime = new DateTime(quaberiaType.HistoryStartDateTime.Value.Year, quaberiaType.HistoryStartDateTime.Value.Month, quaberiaType.HistoryStartDateTime.Value.Day,
                    quaberiaType.HistoryEndTime.Value.Hour, quaberiaType.HistoryEndTime.Value.Minute, quaberiaType.HistoryEndTime.Value.Second);
            }

            MapQuaberiaValueToActValue(
               getActValue: () => actType.EndTime,
               setActValue: (DateTime value) => actType.EndTime = value,
               getQuaberiaValue: () => quaberiaType.HistoryEndTime,
               setQuaberiaValue: (DateTime? value) => quaberiaType.HistoryEndTime = value,
               fieldName: "Duration",
               quaberiaObject: quaberiaType
           );

            // The attachment name is written only when both the Quaberia value and the existing Act
            // attachment are non-null. It is never created from scratch here.
            if (quaberiaType.Attachment != null)
            {
                if (actType.Attachment != null)
                {
                    // FileName and DisplayName both receive the same Quaberia Attachment string.
                    MapQuaberiaValueToActValue(
                    getActValue: () => actType.Attachment.FileName,
                    setActValue: (string value) => actType.Attachment.FileName = value,
                    getQuaberiaValue: () => quaberiaType.Attachment,
                    setQuaberiaValue: (string value) => quaberiaType.Attachment = value,
                    fieldName: $"{nameof(QuaberiaHistory.Attachment)}",
                    quaberiaObject: quaberiaType,
                    validzRequired: false
                 );


                    MapQuaberiaValueToActValue(
                    getActValue: () => actType.Attachment.DisplayName,
                    setActValue: (string value) => actType.Attachment.DisplayName = value,
                    getQuaberiaValue: () => quaberiaType.Attachment,
                    setQuaberiaValue: (string value) => quaberiaType.Attachment = value,
                    fieldName: $"{nameof(QuaberiaHistory.Attachment)}",
                    quaberiaObject: quaberiaType,
                    validzRequired: false
                 );
                }
            }
            else if (actType.Attachment != null)
            {
                // With no Quaberia attachment but an existing Act attachment, only FileName is
                // mapped. This call uses the default validation argument, unlike the branch above,
                // which passes validzRequired false.
                MapQuaberiaValueToActValue(
                getActValue: () => actType.Attachment.FileName,
                setActValue: (string value) => actType.Attachment.FileName = value,
                getQuaberiaValue: () => quaberiaType.Attachment,
                setQuaberiaValue: (string value) => quaberiaType.Attachment = value,
                fieldName: $"{nameof(QuaberiaHistory.Attachment)}",
                quaberiaObject: quaberiaType
             );
            }


            // Group, company and opportunity links repeat the contact pattern: reconcile, call
            // AssignType, then union the kept IDs with the existing list and fetch those records
            // by ID.
            var actGroupsToKeep = UpdateAndRetrieveNewLinks<Objects.Group, Objects.GroupLink, ActGroup, ActGroupList, ActGroupList>(
               linkTypeName: "group",
               quaberiaLinks: quaberiaType.ShareWithGroups,
               quaberiaLinksRepo: _quaberiaActGroupApi,
               GetActLinks: () => actType.GroupList
           );

            // The AssignType parameters are named for contacts. In this call they carry group IDs
            // and the history's GroupList, and the company and opportunity calls below use them
            // the same way.
            _quaberiaActGroupApi.AssignType(
              this,
              actEntityGuid: actType.ID,
              contactsToKeep: actGroupsToKeep,
              getContactsFromEntity: (ActHistory history) => history.GroupList,
              setContactOnEntity: (ActHistory history, ActGroupList contacts) => history.GroupList = contacts,
              contactLookup: (Guid[] groupIds) => _actFramework.Groups.GetGroupsByID(null, groupIds)
            );
            // AssignType finds no history by its id, so the new groups are set on the history here.
            if (actGroupsToKeep.Count > 0) actType.GroupList = _actFramework.Groups.GetGroupsByID(null, actGroupsToKeep.Union(actType.GroupList.Cast<ActGroup>().Select(g => g.ID)).ToArray());

            var actCompaniesToKeep = UpdateAndRetrieveNewLinks<Objects.Company, Objects.CompanyLink, ActCompany, ActCompanyList, ActCompanyList>(
              linkTypeName: "company",
              quaberiaLinks: quaberiaType.ShareWithCompanies,
              quaberiaLinksRepo: _quaberiaActCompanyApi,
              GetActLinks: () => actType.CompanyList
          );

            _quaberiaActCompanyApi.AssignType(
              this,
              actEntityGuid: actType.ID,
              contactsToKeep: actCompaniesToKeep,
              getContactsFromEntity: (ActHistory history) => history.CompanyList,
              setContactOnEntity: (ActHistory history, ActCompanyList contacts) => history.CompanyList = contacts,
              contactLookup: (Guid[] companyIds) => _actFramework.Companies.GetCompaniesByID(null, companyIds)
            );
            // AssignType finds no history by its id, so the new companies are set on the history here.
            if (actCompaniesToKeep.Count > 0) actType.CompanyList = _actFramework.Companies.GetCompaniesByID(null, actCompaniesToKeep.Union(actType.CompanyList.Cast<ActCompany>().Select(c => c.ID)).ToArray());

            var actOpportunitiesToKeep = UpdateAndRetrieveNewLinks<Objects.Opportunity, Objects.OpportunityLink, ActOpportunity, ActOpportunityList, ActOpportunityList>(
              linkTypeName: "opportunity",
              quaberiaLinks: quaberiaType.ShareWithOpportunities,
              quaberiaLinksRepo: _quaberiaActOpportunityApi,
              GetActLinks: () => actType.OpportunityList
            );

            _quaberiaActOpportunityApi.AssignType(
              this,
              actEntityGuid: actType.ID,
              contactsToKeep: actOpportunitiesToKeep,
              getContactsFromEntity: (ActHistory history) => history.OpportunityList,
              setContactOnEntity: (ActHistory history, ActOpportunityList contacts) => history.OpportunityList = contacts,
              contactLookup: (Guid[] opportunityIds) => _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds)
            );
            // AssignType finds no history by its id, so the new opportunities are set on the history here.
            if (actOpportunitiesToKeep.Count > 0) actType.OpportunityList = _actFramework.Opportunities.GetOpportunitiesByID(null, actOpportunitiesToKeep.Union(actType.OpportunityList.Cast<ActOpportunity>().Select(o => o.ID)).ToArray());

            // The Act manager user ID is set from the Quaberia RecordManager link through the
            // contact API. This call passes required false, where the read path uses the default.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(
                getId: () => actType.ManageUserID,
                setId: (Guid id) => actType.ManageUserID = id,
                getQuaberiaLink: () => quaberiaType.RecordManager,
                setQuaberiaLink: (ContactLink contactLink) => quaberiaType.RecordManager = contactLink,
                quaberiaObject: quaberiaType,
                quaberiaLinkName: "Record Manager",
                required: false
            );

            // On write, only the plain Details value is mapped into Act. DetailsRtf is not written
            // back from the Quaberia side.
            MapQuaberiaValueToActValue(
                getActValue: () => actType.Details,
                setActValue: (string value) => actType.Details = value,
                getQuaberiaValue: () => quaberiaType.Details,
                setQuaberiaValue: (string value) => quaberiaType.Details = value,
                fieldName: $"{nameof(QuaberiaHistory.Details)}",
                quaberiaObject: quaberiaType,
                validzRequired: false
            );


            MapQuaberiaValueToActValue(
               getActValue: () => actType.Regarding,
               setActValue: (string value) => actType.Regarding = value,
               getQuaberiaValue: () => quaberiaType.Regarding,
               setQuaberiaValue: (string value) => quaberiaType.Regarding = value,
               fieldName: $"{nameof(QuaberiaHistory.Regarding)}",
               quaberiaObject: quaberiaType,
               validzRequired: false
            );

            MapQuaberiaValueToActValue(
               getActValue: () => actType.IsPrivate,
               setActValue: (bool value) => actType.IsPrivate = value,
               getQuaberiaValue: () => quaberiaType.Private,
               setQuaberiaValue: (bool? value) => quaberiaType.Private = value,
               fieldName: $"{nameof(QuaberiaHistory.Private)}",
               quaberiaObject: quaberiaType,
               validzRequired: false
            );
        }

        public override DateTime GetLastModifiedDateFromActType(ActHistory actType)
        {
            return actType.EditDate;
        }

        /// <summary>
        /// Returns the histories linked to a contact, company, opportunity or group and edited
        /// between the cutoff and now. Any other record type matches no case, so the method returns
        /// null.
        /// </summary>
        public override ActHistoryList GetActRecords(ISupportDataExchangeEntity linkedRecord)
        {
            ActHistoryList actNotes = null;
            // With ExportType All, the window starts at the base class EarliestActDate. Otherwise
            // it starts at the export setting's DateTimeModified, so only histories edited from
            // that moment up to now are returned.
            DateTime earliestDate = _exportSetting.ExportType == Settings.ExportTypeEnum.All ?
                QuaberiaActApiBase<QuaberiaHistory, ActHistory, ActHistoryList>.EarliestActDate : _exportSetting.DateTimeModified;
            // The end bound is DateTime.Now in local time, taken once per call. The filter is
            // built before the switch, so the field descriptor lookup runs even when the record
            // type has no case.
            DateFilterCriteria dateFilter = new DateFilterCriteria(LookupFieldDescriptorFromCache(HistoryEditDate, true), earliestDate, DateTime.Now);
            IFilterCriteria[] filter = new IFilterCriteria[] { dateFilter };

            switch (linkedRecord)
            {
                case ActContact a:
                    actNotes = _actFramework.Histories.GetHistories(null, a, filter, false);
                    break;

                // Companies and groups use the overload that takes an aggregation type, passed as
                // None. Contacts and opportunities use the overload without one.
                case ActCompany a:
                    actNotes = _actFramework.Histories.GetHistories(null, a, ActAggregationType.None, filter, false);
                    break;

                case ActOpportunity a:
                    actNotes = _actFramework.Histories.GetHistories(null, a, filter, false);
                    break;

                case ActGroup a:
                    actNotes = _actFramework.Histories.GetHistories(null, a, ActAggregationType.None, filter, false);
                    break;

            }

            return actNotes;
        }
    }
}
