/*
 * Maps Act groups to and from Quaberia Group objects, as the group-specific implementation of the
 * searchable base API. Reading a group copies its name, description, address and record manager,
 * then gathers linked contacts, activities, opportunities, history, notes and, recursively,
 * subgroups through the sibling record APIs, each under its own linked export setting. Writing
 * takes two passes: fields, opportunities, record manager, subgroups and custom fields before the
 * group is saved, then contacts, activities, history and notes once the group has an ID. The
 * sibling APIs start null and are supplied through write-only properties, so they must be set
 * before any populate method runs; the contact API in particular is called directly.
 */
using Quaberia.Act.Objects;
using System;
using System.Collections.Generic;
using  Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Core.Interfaces;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Notes;
using Act.Framework.Activities;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.Lookups;
using Act.Framework.Entities;
using Act.Shared.Collections;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// Pairs the Quaberia Group and GroupLink objects with the Act Group and GroupList types, so
    /// the base class can create, search and link groups without knowing their concrete types.
    /// </summary>
    public class QuaberiaActGroupApi : QuaberiaActApiSearchableBase<Quaberia.Act.Objects.Group, Quaberia.Act.Objects.GroupLink, global::Act.Framework.Groups.Group, global::Act.Framework.Groups.GroupList>
    {
        /// <summary>
        /// Act field names are passed as string keys to MapQuaberiaValueToActValue. GroupId,
        /// GroupEditDate and GroupName also go to the base constructor as the ID, edit-date and
        /// name fields.
        /// </summary>
        private const string GroupName = "TBL_GROUP.NAME";
        private const string GroupParentId = "TBL_GROUP.PARENTGROUPID";
        private const string GroupDescription = "TBL_GROUP.DESCRIPTION";       
        private const string GroupAddress1 = "TBL_GROUP.BUSINESS_LINE1";
        private const string GroupAddress2 = "TBL_GROUP.BUSINESS_LINE2";
        private const string GroupAddressCity = "TBL_GROUP.BUSINESS_CITY";
        /// <summary>
        /// The Quaberia County value is read from and written to the business state column.
        /// </summary>
        private const string GroupAddressCounty = "TBL_GROUP.BUSINESS_STATE";
        private const string GroupAddressPost = "TBL_GROUP.BUSINESS_POSTALCODE";
        private const string GroupAddressCountry = "TBL_GROUP.BUSINESS_COUNTRYNAME";
        private const string GroupEditDate = "TBL_GROUP.EDITDATE";
        private const string GroupId = "TBL_GROUP.GROUPID";

        /// <summary>
        /// Sibling APIs stay null until their internal setters are called after construction.
        /// </summary>
        QuaberiaActContactApi                       _quaberiaActContactApi = null;
        QuaberiaActCompanyApi                       _quaberiaActCompanyApi = null;
        QuaberiaActNoteApi                          _quaberiaActNoteApi = null;
        QuaberiaActActivityApi                      _quaberiaActActivityApi = null;
        QuaberiaActHistoryApi                       _quaberiaActHistoryApi = null;
        QuaberiaActOpportunityApi                   _quaberiaActOpportunityApi = null;
        /// <summary>
        /// Names of the Act group fields to export as CustomField entries; null exports none.
        /// </summary>
        string[]                                _groupExportCustomFields;
        LinkedExportTypeEnum                    _contactExportSetting;
        LinkedExportTypeEnum                    _companyExportSetting;
        /// <summary>
        /// Unlike the enum settings, this is an object that may be null. During subgroup traversal
        /// it is swapped in as the active _exportSetting, and it keeps the export type and modified
        /// time written back afterwards.
        /// </summary>
        LinkedExportSetting                     _subGroupExportSetting;
        LinkedExportTypeEnum                    _noteExportSetting;
        LinkedExportTypeEnum                    _activityExportSetting;
        LinkedExportTypeEnum                    _opportunityExportSetting;
        LinkedExportTypeEnum                    _historyExportSetting;


        /// <summary>
        /// Write-only, so code outside this class can inject the API but cannot read it back.
        /// </summary>
        internal QuaberiaActContactApi QuaberiaActContactApi
        {
            set
            {
                _quaberiaActContactApi = value;
            }
        }

        internal QuaberiaActCompanyApi QuaberiaActCompanyApi
        {
            set
            {
                _quaberiaActCompanyApi = value;
            }
        }
        internal QuaberiaActNoteApi QuaberiaActNoteApi
        {
            set
            {
                _quaberiaActNoteApi = value;
            }
        }

        internal QuaberiaActActivityApi QuaberiaActActivityApi
        {
            set
            {
                _quaberiaActActivityApi = value;
            }
        }

        internal QuaberiaActHistoryApi QuaberiaActHistoryApi
        {
            set
            {
                _quaberiaActHistoryApi = value;
            }
        }

        internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi
        {
            set
            {
                _quaberiaActOpportunityApi = value;
            }
        }

        /// <summary>
        /// Reports the DateTimeModified that subgroup traversal last copied into the subgroup
        /// setting. It needs that setting to be non-null.
        /// </summary>
        public DateTime WorkingLastDateTimeModifiedSubGroups
        {
            get
            {
                return _subGroupExportSetting.DateTimeModified;
            }
        }


        /// <summary>
        /// Every link setting defaults to None, and the subgroup setting defaults to null. Subgroup
        /// export is skipped when that setting is null or its LinkExportType is None.
        /// </summary>
        internal QuaberiaActGroupApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] groupExportCustomFields, ExportSetting exportSetting
                                , LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None
                                , LinkedExportSetting subGroupExportSetting = null, LinkedExportTypeEnum noteExportSetting = LinkedExportTypeEnum.None
                                , LinkedExportTypeEnum activityExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum historyExportSetting = LinkedExportTypeEnum.None
                                , LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None)
            : base( actFramework, log, truth, activeWorkflowId
                , actFramework.Groups.GetFieldDescriptors(), exportSetting
                , GroupId, GroupEditDate, GroupName)
        {           
            _groupExportCustomFields = groupExportCustomFields;

            _contactExportSetting = contactExportSetting;
            _companyExportSetting = companyExportSetting;
            _subGroupExportSetting = subGroupExportSetting;
            _noteExportSetting = noteExportSetting;
            _activityExportSetting = activityExportSetting;
            _opportunityExportSetting = opportunityExportSetting;
            _historyExportSetting = historyExportSetting;
        }

        /// <summary>
        /// The incoming object is not used here; PopulateActTypeFromQuaberiaType fills the new
        /// group's fields afterwards.
        /// </summary>
        override protected global::Act.Framework.Groups.Group CreateNewActType(Quaberia.Act.Objects.Group quaberiaType)
        {
            return _actFramework.Groups.CreateGroup();
        }

        /// <summary>
        /// Commits pending changes on the group; UpdateAndRetrieveNewGroupLinks also calls it after
        /// setting a subgroup's parent.
        /// </summary>
        override protected void UpdateActType(global::Act.Framework.Groups.Group actType)
        {
            actType.Update();
        }

        public override Guid GetIdFromActType(global::Act.Framework.Groups.Group actType)
        {
            return actType.ID;
        }

        override protected void DeleteActType(global::Act.Framework.Groups.Group actType)
        {
            _actFramework.Groups.DeleteGroup(actType);
        }

        /// <summary>
        /// Looks up groups by ID and converts the Act GroupList into a List through the base
        /// helper.
        /// </summary>
        public override List<global::Act.Framework.Groups.Group> GetListOfActType(Guid[] ids)
        {
            return GetActListTypeAsList(_actFramework.Groups.GetGroupsByID(null, ids));
        }

        /// <summary>
        /// Returns the direct subgroups of a group. Both subgroup traversals use it as their source
        /// of existing links.
        /// </summary>
        internal GroupList GetChildGroups(global::Act.Framework.Groups.Group actGroup)
        {
            return _actFramework.Groups.GetSubGroups(actGroup, null);
        }

        /// <summary>
        /// Returns every activity linked to the group, with no first-instance restriction on
        /// recurring activities.
        /// </summary>
        internal ActivityList GetActivities(global::Act.Framework.Groups.Group actGroup)
        {
            return _actFramework.Activities.GetActivitiesForGroups(actGroup, FirstInstanceRestriction.None);
        }

        /// <summary>
        /// Performs the same ID lookup as GetActListTypeById, but is internal so other APIs can
        /// call it.
        /// </summary>
        internal GroupList GetGroupsWithId(Guid[] groupIds)
        {
            return _actFramework.Groups.GetGroupsByID(null, groupIds);
        }

        /// <summary>
        /// Fills quaberiaGroupsToPopulate with the subgroups of actGroup, then recurses into each
        /// found subgroup so the whole tree is exported. For example, A has child B, and B has
        /// child C: the first call adds B, the recursion on B adds C to B's Subgroups, and C stops
        /// the recursion because it has no subgroups.
        /// </summary>
        void RetrieveQuaberiaGroupLinksFromActLinks(global::Act.Framework.Groups.Group actGroup, List<BaseActObject> quaberiaGroupsToPopulate)
        {
            // The HasSubGroups check ends the recursion at leaf groups and avoids a lookup that
            // would return nothing.
            if(_subGroupExportSetting != null && _subGroupExportSetting.LinkExportType != LinkedExportTypeEnum.None && actGroup.HasSubGroups)
            {
                // The base link retrieval reads _exportSetting. The active setting is therefore
                // swapped to the subgroup setting for this one call and restored afterwards, so
                // the group's own setting is not affected.
                var previousExportSetting = _exportSetting;
                _exportSetting = _subGroupExportSetting;
                RetrieveQuaberiaLinksFromActLinks(quaberiaGroupsToPopulate, this, () => GetChildGroups(actGroup), _subGroupExportSetting.LinkExportType);
                // Copies the values the call left in _exportSetting back into the subgroup
                // setting, so WorkingLastDateTimeModifiedSubGroups can report them.
                _subGroupExportSetting.ExportType = _exportSetting.ExportType;
                _subGroupExportSetting.DateTimeModified = _exportSetting.DateTimeModified;
                _exportSetting = previousExportSetting;

                // Recursion happens after the restore, so each level swaps in the subgroup setting
                // again from the same starting state.
                foreach (var quaberiaActGroup in quaberiaGroupsToPopulate)
                {
                    // Entries whose UniqueId is not a valid Act ID, or whose group no longer
                    // exists, are skipped along with everything beneath them.
                    if(IsValidActId(quaberiaActGroup.UniqueId, out var addGroupId))
                    {
                        var addActGroup = GetActTypeById(addGroupId);
                        if(addActGroup != null)
                        {
                            // Entries may be full Group objects or GroupLink objects; both carry a
                            // Subgroups list that the next level fills.
                            RetrieveQuaberiaGroupLinksFromActLinks(addActGroup, quaberiaActGroup is Quaberia.Act.Objects.Group ? ((Quaberia.Act.Objects.Group)quaberiaActGroup).Subgroups : ((Quaberia.Act.Objects.GroupLink)quaberiaActGroup).Subgroups);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Import counterpart of the subgroup traversal. It links incoming subgroups under
        /// actGroup, then descends into each incoming subgroup to do the same at the next level.
        /// </summary>
        void UpdateAndRetrieveNewGroupLinks(global::Act.Framework.Groups.Group actGroup, List<BaseActObject> quaberiaSubGroups)
        {
            // Compares the incoming list with the current child groups and returns the group IDs
            // to attach.
            var newGroupsIds = UpdateAndRetrieveNewLinks("group", quaberiaSubGroups, this, () => GetChildGroups(actGroup));
            // A subgroup is attached by setting its parent and saving it; the parent group itself
            // is not changed.
            foreach(var groupId in newGroupsIds)
            {
                var addActGroup = GetActTypeById(groupId);
                if (addActGroup != null)
                {
                    addActGroup.SetParent(actGroup);
                    UpdateActType(addActGroup);
                }
            }

            // Descent uses the incoming list rather than the returned IDs, so existing subgroups
            // also have their own children processed.
            foreach (var quaberiaActGroup in quaberiaSubGroups)
            {
                if (IsValidActId(quaberiaActGroup.UniqueId, out var addGroupId))
                {
                    var addActGroup = GetActTypeById(addGroupId);
                    if (addActGroup != null)
                    {
                        // Same Group or GroupLink selection as on export, so nested incoming lists
                        // are read whichever form an entry has.
                        UpdateAndRetrieveNewGroupLinks(addActGroup, quaberiaActGroup is Quaberia.Act.Objects.Group ? ((Quaberia.Act.Objects.Group)quaberiaActGroup).Subgroups : ((Quaberia.Act.Objects.GroupLink)quaberiaActGroup).Subgroups);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Quaberia Group from an Act group. Every mapping passes readActValue true, so
        /// values flow from Act into the new object.
        /// </summary>
        override protected Quaberia.Act.Objects.Group PopulateQuaberiaTypeFromActType(global::Act.Framework.Groups.Group actType)
        {
            Quaberia.Act.Objects.Group rtnVal = new Quaberia.Act.Objects.Group();

            // The name is mapped through property accessors because it is read from the Act Name
            // property rather than a field name.
            MapQuaberiaValueToActValue(() => actType.Name, (value) => actType.Name = value, () => rtnVal.GroupName, (value) => rtnVal.GroupName = value, "Group Name", rtnVal, readActValue: true);
            // For this and the address mappings, the field key is one of the table field
            // constants, and the third argument is true.
            MapQuaberiaValueToActValue        (actType, GroupDescription, true, () => rtnVal.Description,    (value) => rtnVal.Description = (string)value,   rtnVal, readActValue: true);           


            // Each linked collection is filled by the matching sibling API, using its
            // GetActRecords for this group and the export setting for that kind of record.
            RetrieveQuaberiaLinksFromActLinks(rtnVal.Contacts, _quaberiaActContactApi, () => _quaberiaActContactApi.GetActRecords(actType), _contactExportSetting);
            RetrieveQuaberiaLinksFromActLinks(rtnVal.Activities, _quaberiaActActivityApi, () => _quaberiaActActivityApi.GetActRecords(actType), _activityExportSetting);
            RetrieveQuaberiaLinksFromActLinks(rtnVal.Opportunities, _quaberiaActOpportunityApi, () => _quaberiaActOpportunityApi.GetActRecords(actType), _opportunityExportSetting);
            RetrieveQuaberiaLinksFromActLinks(rtnVal.History, _quaberiaActHistoryApi, () => _quaberiaActHistoryApi.GetActRecords(actType), _historyExportSetting);
            RetrieveQuaberiaLinksFromActLinks(rtnVal.Notes, _quaberiaActNoteApi, () => _quaberiaActNoteApi.GetActRecords(actType), _noteExportSetting);

            MapQuaberiaValueToActValue(actType, GroupAddress1                   , true, () => rtnVal.Address1,            (value) => rtnVal.Address1 = (string)value , rtnVal, readActValue: true);
            MapQuaberiaValueToActValue(actType, GroupAddress2                   , true, () => rtnVal.Address2,            (value) => rtnVal.Address2 = (string)value , rtnVal, readActValue: true);
            MapQuaberiaValueToActValue(actType, GroupAddressCity                , true, () => rtnVal.City,                (value) => rtnVal.City = (string)value     , rtnVal, readActValue: true);
            MapQuaberiaValueToActValue(actType, GroupAddressCounty              , true, () => rtnVal.County,              (value) => rtnVal.County = (string)value   , rtnVal, readActValue: true);
            MapQuaberiaValueToActValue(actType, GroupAddressPost                , true, () => rtnVal.Post,                (value) => rtnVal.Post = (string)value     , rtnVal, readActValue: true);
            MapQuaberiaValueToActValue(actType, GroupAddressCountry             , true, () => rtnVal.Country,             (value) => rtnVal.Country = (string)value  , rtnVal, readActValue: true);

            // Reads the group's RecordManagerID and turns it into a contact link on RecordManager
            // through the contact API; the final true selects the read direction.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(()           => actType.RecordManagerID,
                                                                        null,
                                                                        () => rtnVal.RecordManager,         (contactLink) => rtnVal.RecordManager = contactLink,
                                                                        rtnVal, "Record Manager", true);

            // Subgroups are gathered after the other links, using the subgroup export setting
            // temporarily swapped in.
            RetrieveQuaberiaGroupLinksFromActLinks(actType, rtnVal.Subgroups);

            // A null name list skips custom fields, leaving CustomFields as constructed.
            if (_groupExportCustomFields != null)
            {                
                foreach (var field in _groupExportCustomFields)
                {
                    var quaberiaGroupCustomField = new CustomField();
                    quaberiaGroupCustomField.Name = field;
                    // Custom fields pass false where the fixed fields pass true. Each value is
                    // read into its own CustomField, which is also passed as the object being
                    // mapped.
                    MapQuaberiaValueToActValue(actType, field, false, () => quaberiaGroupCustomField.Value, (value) => quaberiaGroupCustomField.Value = (string)value, quaberiaGroupCustomField, true);

                    rtnVal.CustomFields.Add(quaberiaGroupCustomField);
                }

            }
            return rtnVal;
        }

        /// <summary>
        /// Copies a Quaberia Group onto an Act group before it is saved. Every mapping passes
        /// readActValue false, so values flow from the incoming object into Act.
        /// </summary>
        override protected void PopulateActTypeFromQuaberiaType(global::Act.Framework.Groups.Group actType, Quaberia.Act.Objects.Group quaberiaType)
        {
            MapQuaberiaValueToActValue(() => actType.Name, (value) => actType.Name = value, () => quaberiaType.GroupName, (value) => quaberiaType.GroupName = value, "Group Name", quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupDescription               , true, () => quaberiaType.Description,    (value) => quaberiaType.Description = (string)value     , quaberiaType, readActValue: false);
            

            // Opportunities can be set here, before the save, because the group holds the list
            // itself. The returned IDs are passed to UpdateOpportunities.
            List<Guid> newOpportunityIds = UpdateAndRetrieveNewLinks("opportunity", quaberiaType.Opportunities, _quaberiaActOpportunityApi, () => actType.GetStaticOpportunities(null));
            actType.UpdateOpportunities(newOpportunityIds.ToArray(), null);


            MapQuaberiaValueToActValue(actType, GroupAddress1                   , true, () => quaberiaType.Address1,            (value) => quaberiaType.Address1 = (string)value  , quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupAddress2                   , true, () => quaberiaType.Address2,            (value) => quaberiaType.Address2 = (string)value  , quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupAddressCity                , true, () => quaberiaType.City,                (value) => quaberiaType.City = (string)value      , quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupAddressCounty              , true, () => quaberiaType.County,              (value) => quaberiaType.County = (string)value    , quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupAddressPost                , true, () => quaberiaType.Post,                (value) => quaberiaType.Post = (string)value      , quaberiaType, readActValue: false);
            MapQuaberiaValueToActValue(actType, GroupAddressCountry             , true, () => quaberiaType.Country,             (value) => quaberiaType.Country = (string)value   , quaberiaType, readActValue: false);

            // Same contact mapping as on export, with false selecting the write direction. The
            // record manager is also set explicitly below.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(()           => actType.RecordManagerID,
                                                                        null,
                                                                        () => quaberiaType.RecordManager,       (contactLink) => quaberiaType.RecordManager = contactLink,
                                                                        quaberiaType, "Record Manager", false);

            // Sets the record manager only when the incoming link has a UniqueId that parses as an
            // Act ID; that ID is then used to look up the user. A missing or invalid link leaves
            // the current manager unchanged.
            if(quaberiaType.RecordManager != null && IsValidActId(quaberiaType.RecordManager.UniqueId, out var recordManagerActUserId))
            {
                actType.SetRecordManager(_actFramework.Users.GetUser(recordManagerActUserId));
            }

            
            // Subgroups on import are applied from the incoming Subgroups list, linking new
            // entries under this group at every level.
            UpdateAndRetrieveNewGroupLinks(actType, quaberiaType.Subgroups);

            // Only the custom fields present on the incoming object are written, by their own
            // names. The export name list is not consulted on import.
            foreach (var quaberiaGroupCustomField in quaberiaType.CustomFields)
            {                
                MapQuaberiaValueToActValue(actType, quaberiaGroupCustomField.Name, false, () => quaberiaGroupCustomField.Value, (value) => quaberiaGroupCustomField.Value = (string)value, quaberiaGroupCustomField, false);                
            }

        }

        /// <summary>
        /// Contacts, activities, histories and notes are linked once the group has been saved: contacts and activities by the
        /// assignment, which looks the group up by its id, and histories and notes by the group link put on each before it is saved.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaTypeAfterUpdate(global::Act.Framework.Groups.Group actType, Quaberia.Act.Objects.Group quaberiaType)
        {
            // The contact API performs static contact assignment because the membership lives on
            // the group, whereas activities, history and notes each hold their own group list:
            // activities are assigned through the base AssignType, history and notes link the group themselves.
            List<Guid> newContactIds = UpdateAndRetrieveNewLinks("contact", quaberiaType.Contacts, _quaberiaActContactApi, () => actType.GetStaticContacts(null));
            // The contact API assigns the group to the new contacts. It locates the group by this
            // ID and uses the given delegates to read and replace the group's static contact list.
            _quaberiaActContactApi.AssignType(this, actType.ID, newContactIds, (actGroup) => actGroup.GetStaticContacts(null), (actGroup, contactList) => actGroup.SetStaticContacts(contactList), (contactIds) => _actFramework.Contacts.GetContactsByID(null, contactIds));

            // Activities for this group are found with GetActivities and compared with the
            // incoming list to get new activity IDs.
            List<Guid> newActivityIds = UpdateAndRetrieveNewLinks("activity", quaberiaType.Activities, _quaberiaActActivityApi, () => GetActivities(actType));

            // Each new activity gets this group added to its own group list through the base
            // AssignType and the delegates given here.
            AssignType(_quaberiaActActivityApi, newActivityIds, actType.ID, (activity) => activity.GetGroups(), (activity, groupList) => activity.SetGroups(groupList), (groupIds) => _actFramework.Groups.GetGroupsByID(null, groupIds));

            // Each history and note is given a link to the group, which its own update makes.
            foreach (var history in quaberiaType.History)
                if (history is Objects.History h && !h.ShareWithGroups.Exists(g => g.UniqueId == actType.ID.ToString())) h.ShareWithGroups.Add(new GroupLink { UniqueId = actType.ID.ToString() });
            foreach (var note in quaberiaType.Notes)
                if (note is Objects.Note n && !n.ShareWithGroups.Exists(g => g.UniqueId == actType.ID.ToString())) n.ShareWithGroups.Add(new GroupLink { UniqueId = actType.ID.ToString() });

            // Gets only the group's own histories, not aggregated ones, as the current links. New
            // history IDs are then passed to AssignType, which updates each history's GroupList.
            List<Guid> newHistoryIds = UpdateAndRetrieveNewLinks("history", quaberiaType.History, _quaberiaActHistoryApi, () => _actFramework.Histories.GetHistories(null, actType, AggregationType.OwnRecords, null, true));            
            AssignType(_quaberiaActHistoryApi, newHistoryIds, actType.ID, (history) => history.GroupList, (history, groupList) => history.GroupList = groupList, (groupIds) => _actFramework.Groups.GetGroupsByID(null, groupIds));

            // Notes follow the same pattern as histories, using only the group's own notes.
            List<Guid> newNoteIds = UpdateAndRetrieveNewLinks("note", quaberiaType.Notes, _quaberiaActNoteApi, () => _actFramework.Notes.GetNotes(null, actType, AggregationType.OwnRecords));
            AssignType(_quaberiaActNoteApi, newNoteIds, actType.ID, (note) => note.GroupList, (note, groupList) => note.GroupList = groupList, (groupIds) => _actFramework.Groups.GetGroupsByID(null, groupIds));
        }

        public override string GetNameFromActType(global::Act.Framework.Groups.Group actType)
        {
            return actType.Name;
        }

        public override DateTime GetLastModifiedDateFromActType(global::Act.Framework.Groups.Group actType)
        {
            return actType.LastModified;
        }

        /// <summary>
        /// Returns the groups linked to a record of another type, choosing the lookup by the
        /// record's runtime type. Any unlisted type returns null.
        /// </summary>
        override protected GroupList GetAllRecordsForLinkedObject(ISupportDataExchangeEntity linkedRecord)
        {
            GroupList groupList = null;
            // Activities and opportunities expose their groups through methods, contacts need a
            // lookup by static membership, and histories and notes carry a GroupList property.
            if (linkedRecord is global::Act.Framework.Activities.Activity)
            {
                groupList = ((global::Act.Framework.Activities.Activity)linkedRecord).GetGroups();
            }
            else if (linkedRecord is global::Act.Framework.Contacts.Contact)
            {
                groupList = _actFramework.Groups.GetGroupsByStaticContact((global::Act.Framework.Contacts.Contact)linkedRecord, null);
            }
            else if (linkedRecord is global::Act.Framework.Opportunities.Opportunity)
            {
                groupList = ((global::Act.Framework.Opportunities.Opportunity)linkedRecord).GetGroups(null);
            }
            else if (linkedRecord is global::Act.Framework.Histories.History)
            {
                groupList = ((global::Act.Framework.Histories.History)linkedRecord).GroupList;
            }
            else if (linkedRecord is global::Act.Framework.Notes.Note)
            {
                groupList = ((global::Act.Framework.Notes.Note)linkedRecord).GroupList;
            }
            else if (linkedRecord is global::Act.Framework.Groups.Group)
            {                
                // When the linked record is itself a group, its linked groups are its direct
                // subgroups.
                groupList = _actFramework.Groups.GetSubGroups((global::Act.Framework.Groups.Group)linkedRecord, null);
            }

            return groupList;
        }

        /// <summary>
        /// Uses a null first argument, as do the other Groups ID lookups in this class.
        /// </summary>
        override protected GroupList GetActListTypeById(Guid[] ids)
        {
            return _actFramework.Groups.GetGroupsByID(null, ids);
        }

        /// <summary>
        /// Returns every group, used when no search criteria narrow the set.
        /// </summary>
        override protected GroupList GetActListType()
        {
            return _actFramework.Groups.GetGroups(null);
        }

        /// <summary>
        /// Runs a lookup that replaces any current lookup with the given criteria, then reads the
        /// matching groups from it.
        /// </summary>
        override protected GroupList GetActListTypeFromCriteria(Criteria[] criteria)
        {
            return _actFramework.Lookups.LookupGroupsReplace(criteria).GetGroups(null);
        }      
    }
}
