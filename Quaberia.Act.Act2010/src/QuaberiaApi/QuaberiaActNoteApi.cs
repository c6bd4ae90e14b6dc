/*
 * Translates between Act! notes and the Quaberia note object, as the note-specific subclass of the
 * linkable API base. Creating a note needs a contact, which the injected contact API resolves from
 * a GUID or a name. Exports read the note's date, attachment, record manager, text, privacy and
 * its contact, group, company and opportunity links into a new Quaberia note. Imports write the
 * same fields back and hand newly linked records to each linked API's AssignType in one call per
 * kind. The four linked APIs are set through internal properties after construction and must be in
 * place before any create or populate call, since those paths dereference them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;

using Quaberia.Core.Interfaces;

using Quaberia.Act.Act2010.QuaberiaApi.Settings;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// The type arguments pair the Quaberia note with the Act! Note and its NoteList collection for
    /// the base class.
    /// </summary>
    public class QuaberiaActNoteApi : QuaberiaActApiLinkableBase<Objects.Note, Note, NoteList>
    {
        private const string NoteId = "TBL_NOTE.NOTE_ID";
        private QuaberiaActContactApi _quaberiaActContactApi;
        private QuaberiaActGroupApi _quaberiaActGroupApi;
        private QuaberiaActCompanyApi _quaberiaActCompanyApi;
        private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;
        /// <summary>
        /// Qualified field name that GetActRecords looks up in the descriptor cache to filter notes
        /// on their last edit date.
        /// </summary>
        private const string NoteEditDate = "TBL_NOTE.EDITDATE";

        /// <summary>
        /// Per-kind settings passed to RetrieveQuaberiaLinksFromActLinks when a note is exported;
        /// the constructor defaults each to None.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _companyExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _opportunityExportSetting;

        /// <summary>
        /// Set-only injection point; the contact API resolves contacts when a note is created and
        /// maps contact links and the record manager in both directions.
        /// </summary>
        internal QuaberiaActContactApi QuaberiaActContactApi
        {
            set { _quaberiaActContactApi = value; }
        }

        internal QuaberiaActCompanyApi QuaberiaActCompanyApi
        {
            set { _quaberiaActCompanyApi = value; }
        }

        internal QuaberiaActGroupApi QuaberiaActGroupApi
        {
            set { _quaberiaActGroupApi = value; }
        }

        internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi
        {
            set { _quaberiaActOpportunityApi = value; }
        }

        /// <summary>
        /// The note field descriptors are read from actFramework inside the base constructor call,
        /// so a null actFramework throws before any field here is assigned.
        /// </summary>
        internal QuaberiaActNoteApi(ActFramework actFramework,
            ILog log,
            ITruth truth,
            string activeWorkflowId,
            ExportSetting exportSetting,
            LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None) : base(actFramework, log, truth, activeWorkflowId, actFramework.Notes.GetFieldDescriptors(), exportSetting)
        {
            _contactExportSetting = contactExportSetting;
            _companyExportSetting = companyExportSetting;
            _groupExportSetting = groupExportSetting;
            _opportunityExportSetting = opportunityExportSetting;
        }

        protected override Note CreateNewActType(Objects.Note quaberiaType)
        {
            // A contact must be specified.
            Objects.ContactLink contactLink = quaberiaType.Contacts.Where(c => c is Objects.ContactLink).FirstOrDefault() as Objects.ContactLink;

            if (contactLink != null)
            {
                Contact contact = GetContact(contactLink);

                if (contact != null)
                {
                    // A missing or unresolvable record manager yields null, and the call below
                    // then falls back to the contact's own RecordManagerID.
                    Contact recordManager = GetContact(quaberiaType.RecordManager);

                    // The note gets the first note type the framework returns, the current time
                    // when NoteDateTime is unset, false when Private is unset, and the current
                    // user as creator.
                    return _actFramework.Notes.CreateNote(_actFramework.Notes.GetNoteTypes()[0], quaberiaType.Details, quaberiaType.NoteDateTime.HasValue ? quaberiaType.NoteDateTime.Value : DateTime.Now, quaberiaType.Private.HasValue ? quaberiaType.Private.Value : false, contact, _actFramework.CurrentUser.ID, recordManager != null ? recordManager.ID : contact.RecordManagerID);
                }
                else
                {
                    // Same message whether no link was supplied or the link resolved to no
                    // contact, so callers cannot tell the two cases apart.
                    throw new Exception("A valid contact must be specified for the note");
                }
            }
            else
            {
                throw new Exception("A valid contact must be specified for the note");
            }
        }

        /// <summary>
        /// Resolves a link by GUID first, then by name. For example, a UniqueId that fails TryParse
        /// skips straight to Name, and a parsable GUID that matches no contact also falls through
        /// to Name. Returns null for a null link or when neither lookup finds a contact.
        /// </summary>
        private Contact GetContact(Objects.ContactLink contactLink)
        {
            Contact contact = null;

            if (contactLink != null)
            {
                Guid contactId = Guid.Empty;

                if (!string.IsNullOrEmpty(contactLink.UniqueId) &&
                    Guid.TryParse(contactLink.UniqueId, out contactId))
                {
                    contact = _quaberiaActContactApi.GetActTypeById(contactId);
                }

                if (contact == null &&
                    !string.IsNullOrEmpty(contactLink.Name))
                {
                    contact = _quaberiaActContactApi.GetActTypeByName(contactLink.Name);
                }
            }

            return contact;
        }

        /// <summary>
        /// Save any changes to the Act! object.
        /// </summary>
        /// <param name="actType"></param>
        protected override void UpdateActType(Note actType)
        {
            actType.Update();
        }

        /// <summary>
        /// Get the ID of a Act! record.
        /// </summary>
        /// <param name="actType"></param>
        /// <returns></returns>
        public override Guid GetIdFromActType(Note actType)
        {
            return actType.ID;
        }

        /// <summary>
        /// Get a list of Act! notes from a list of GUIDs.
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public override List<Note> GetListOfActType(Guid[] ids)
        {
            return new List<Note>();
        }

        protected override void DeleteActType(Note actType)
        {
            _actFramework.Notes.DeleteNote(actType);
        }

        /// <summary>
        /// Builds a fresh Quaberia note from an Act! note. Every MapQuaberiaValueToActValue call
        /// here passes true as its last argument, while the import method passes false except in
        /// one attachment case.
        /// </summary>
        protected override Objects.Note PopulateQuaberiaTypeFromActType(Note actType)
        {
            Objects.Note rtnVal = new Objects.Note();

            #region // Fill the object from act //
            #region // Contact Links //
            // Contacts come from the note's own ContactList and are filtered by the contact export
            // setting.
            RetrieveQuaberiaLinksFromActLinks<Objects.Contact, Objects.ContactLink, Contact, ContactList, ContactList>(rtnVal.Contacts, _quaberiaActContactApi,
                () => actType.ContactList, _contactExportSetting);
            #endregion // Contact Links //

            // Date and Time
            MapQuaberiaValueToActValue(() => actType.DisplayDate,
                value => actType.DisplayDate = value,
                () => rtnVal.NoteDateTime,
                value => rtnVal.NoteDateTime = value,
                "Date and Time",
                rtnVal,
                true);

            // Note Attachments.
            if (actType.Attachment != null)
            {
                // Runs only when an attachment exists, because both delegates dereference
                // actType.Attachment; otherwise rtnVal.Attachment keeps its constructed value.
                MapQuaberiaValueToActValue(() => actType.Attachment.FileName,
                    value => actType.Attachment.FileName = value,
                    () => rtnVal.Attachment,
                    value => rtnVal.Attachment = value,
                    "Attachment",
                    rtnVal,
                    true);
            }

            #region // Share with groups //
            // Unlike contacts, group, company and opportunity links are fetched by asking each
            // linked API for the records attached to this note, not from the note's own lists.
            RetrieveQuaberiaLinksFromActLinks<Objects.Group, Objects.GroupLink, Group, GroupList, GroupList>(rtnVal.ShareWithGroups, _quaberiaActGroupApi,
                () => _quaberiaActGroupApi.GetActRecords(actType), _groupExportSetting);
            #endregion // Share with groups //

            #region // Share with companies //
            RetrieveQuaberiaLinksFromActLinks<Objects.Company, Objects.CompanyLink, Company, CompanyList, CompanyList>(rtnVal.ShareWithCompanies, _quaberiaActCompanyApi,
                () => _quaberiaActCompanyApi.GetActRecords(actType), _companyExportSetting);
            #endregion // Share with companies //

            #region // Share with opportunities //
            RetrieveQuaberiaLinksFromActLinks<Objects.Opportunity, Objects.OpportunityLink, Opportunity, OpportunityList, OpportunityList>(rtnVal.ShareWithOpportunities, _quaberiaActOpportunityApi,
                () => _quaberiaActOpportunityApi.GetActRecords(actType), _opportunityExportSetting);
            #endregion // Share with opportunities //

            // Record Manager
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.ManageUserID,
                    id => actType.ManageUserID = id,
                    () => rtnVal.RecordManager,
                    contactLink => rtnVal.RecordManager = contactLink,
                    rtnVal,
                    "Record Manager",
                    true);

            // Note Text
            MapQuaberiaValueToActValue(() => actType.NoteText,
                value => actType.NoteText = value,
                () => rtnVal.DetailsRtf,
                value => rtnVal.DetailsRtf = value,
                "DetailsRtf",
                rtnVal,
                true);

            // Details
            MapQuaberiaValueToActValue(() => GetPlainText(actType.NoteText),
                value => actType.NoteText = value,
                () => rtnVal.Details,
                value => rtnVal.Details = value,
                "Details",
                rtnVal,
                true);

            // Private
            MapQuaberiaValueToActValue(() => actType.IsPrivate,
                value => actType.IsPrivate = value,
                () => rtnVal.Private,
                value => rtnVal.Private = value,
                "Private",
                rtnVal,
                true);

            #endregion // Fill the object from act //

            // At this point DetailsRtf holds the raw NoteText and Details holds the GetPlainText
            // form of the same text, so both views of the body are exported.
            return rtnVal;
        }

        /// <summary>
        /// Writes a Quaberia note onto an existing Act! note in a fixed order: contact links, date,
        /// attachment, group, company and opportunity links, record manager, text, then privacy.
        /// For each link kind, the GUIDs from UpdateAndRetrieveNewLinks go to one AssignType call
        /// together with the note ID, a getter and setter for the note's list, and a lookup that
        /// turns GUIDs into that list type.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaType(Note actType, Objects.Note quaberiaType)
        {
            #region // Contact Links //

            List<Guid> newContactIds = UpdateAndRetrieveNewLinks<Objects.Contact, Objects.ContactLink, Contact, ContactList, ContactList>("contact", quaberiaType.Contacts, _quaberiaActContactApi,
                () => actType.ContactList);

            // Then after all the items are added, we assign all of them at once.
            _quaberiaActContactApi.AssignType<Objects.Note, Note, NoteList>(this, actType.ID, newContactIds,
                note => note.ContactList,
                (note, contacts) => note.ContactList = contacts,
                contactIds => _actFramework.Contacts.GetContactsByID(null, contactIds));

            #endregion // Contact Links //

            #region // Note Date and Time //

            // NoteDateTime maps onto DisplayDate, the same Act! property the export path reads as
            // Date and Time.
            MapQuaberiaValueToActValue(() => actType.DisplayDate,
                value => actType.DisplayDate = value,
                () => quaberiaType.NoteDateTime,
                value => quaberiaType.NoteDateTime = value,
                "Date and Time",
                quaberiaType,
                false);

            #endregion // Note Date and Time //

            #region // Note Attachments //

            // A null Attachment means none was supplied. An empty string passes the existence
            // check below and still reaches the mapping or creation code.
            if (quaberiaType.Attachment != null)
            {
                if (!string.IsNullOrEmpty(quaberiaType.Attachment) &&
                    !System.IO.File.Exists(quaberiaType.Attachment))
                {
                    // The throw happens before any attachment change, but after contact links and
                    // the date have already been applied to actType.
                    throw new Exception(string.Format("The attachment file {0} does not exist.", quaberiaType.Attachment));
                }

                if (actType.Attachment != null)
                {
                    // For an existing attachment, both FileName and DisplayName are mapped from
                    // the single Attachment string.
                    MapQuaberiaValueToActValue(() => actType.Attachment.FileName,
                        value => actType.Attachment.FileName = value,
                        () => quaberiaType.Attachment,
                        value => quaberiaType.Attachment = value,
                        "Attachment",
                        quaberiaType,
                        false);

                    MapQuaberiaValueToActValue(() => actType.Attachment.DisplayName,
                        value => actType.Attachment.DisplayName = value,
                        () => quaberiaType.Attachment,
                        value => quaberiaType.Attachment = value,
                        "Attachment",
                        quaberiaType,
                        false);
                }
                else
                {
                    // Without an AttachmentType, or with any value other than Shortcut, a regular
                    // attachment is created. Both branches pass the Attachment path for both
                    // string arguments, together with a default AttachmentMate and false.
                    if (quaberiaType.AttachmentType.HasValue &&
                        quaberiaType.AttachmentType.Value == Objects.AttachmentTypeEnum.Shortcut)
                    {
                        actType.Attachment = _actFramework.SupplementalFileManager.CreateShortcutAttachment(default(AttachmentMate), quaberiaType.Attachment, quaberiaType.Attachment, false);
                    }
                    else
                    {
                        actType.Attachment = _actFramework.SupplementalFileManager.CreateAttachment(default(AttachmentMate), quaberiaType.Attachment, quaberiaType.Attachment, false);
                    }
                }
            }
            else if (actType.Attachment != null)
            {
                // When the Quaberia note names no attachment but the Act! note has one, the
                // mapping runs with true, the flag the export path uses, unlike every other call
                // in this method.
                MapQuaberiaValueToActValue(() => actType.Attachment.FileName,
                    value => actType.Attachment.FileName = value,
                    () => quaberiaType.Attachment,
                    value => quaberiaType.Attachment = value,
                    "Attachment",
                    quaberiaType,
                    true);
            }

            #endregion // Note Attachments //

            #region // Share with groups //

            // Groups follow the same gather-then-assign pattern as contacts. The line after
            // AssignType runs only when there are new IDs and unions them with the IDs already in
            // GroupList. For example, new {A} and existing {A, B} give {A, B}, so no existing
            // group is dropped and duplicates collapse. The company block below does the same with
            // CompanyList.
            List<Guid> newGroupIds = UpdateAndRetrieveNewLinks<Objects.Group, Objects.GroupLink, Group, GroupList, GroupList>("group", quaberiaType.ShareWithGroups, _quaberiaActGroupApi,
                () => actType.GroupList);

            // Then after all the items are added, we assign all of them at once.
            _quaberiaActGroupApi.AssignType<Objects.Note, Note, NoteList>(this, actType.ID, newGroupIds,
                note => note.GroupList,
                (note, groups) => note.GroupList = groups,
                groupIds => _actFramework.Groups.GetGroupsByID(null, groupIds));
            // AssignType finds no note by its id, so the new groups are set on the note here.
            if (newGroupIds.Count > 0) actType.GroupList = _actFramework.Groups.GetGroupsByID(null, newGroupIds.Union(actType.GroupList.Cast<Group>().Select(g => g.ID)).ToArray());

            #endregion // Share with groups //

            #region // Share with companies //

            List<Guid> newCompanyIds = UpdateAndRetrieveNewLinks<Objects.Company, Objects.CompanyLink, Company, CompanyList, CompanyList>("company", quaberiaType.ShareWithCompanies, _quaberiaActCompanyApi,
                () => actType.CompanyList);

            // Then after all the items are added, we assign all of them at once.
            _quaberiaActCompanyApi.AssignType<Objects.Note, Note, NoteList>(this, actType.ID, newCompanyIds,
                note => note.CompanyList,
                (note, companies) => note.CompanyList = companies,
                companyIds => _actFramework.Companies.GetCompaniesByID(null, companyIds));
            // AssignType finds no note by its id, so the new companies are set on the note here.
            if (newCompanyIds.Count > 0) actType.CompanyList = _actFramework.Companies.GetCompaniesByID(null, newCompanyIds.Union(actType.CompanyList.Cast<Company>().Select(c => c.ID)).ToArray());

            #endregion // Share with companies //

            #region // Share with opportunities //

            // Opportunity links are assigned through AssignType alone, with no follow-up set on
            // the note.
            List<Guid> newOpportunityIds = UpdateAndRetrieveNewLinks<Objects.Opportunity, Objects.OpportunityLink, Opportunity, OpportunityList, OpportunityList>("opportunity", quaberiaType.ShareWithOpportunities, _quaberiaActOpportunityApi,
                () => actType.OpportunityList);

            // Then after all the items are added, we assign all of them at once.
            _quaberiaActOpportunityApi.AssignType<Objects.Note, Note, NoteList>(this, actType.ID, newOpportunityIds,
                note => note.OpportunityList,
                (note, opportunities) => note.OpportunityList = opportunities,
                opportunityIds => _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds));

            #endregion // Share with opportunities //

            #region // Record Manager //

            // The record manager link is mapped to the note's ManageUserID through the contact
            // API.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.ManageUserID,
                    id => actType.ManageUserID = id,
                    () => quaberiaType.RecordManager,
                    contactLink => quaberiaType.RecordManager = contactLink,
                    quaberiaType,
                    "Record Manager",
                    false);

            #endregion // Record Manager //

            #region // Note Text //

            // On import, the plain Details string is written to NoteText; DetailsRtf is not read
            // in this direction.
            MapQuaberiaValueToActValue(() => actType.NoteText,
                value => actType.NoteText = value,
                () => quaberiaType.Details,
                value => quaberiaType.Details = value,
                "Details",
                quaberiaType,
                false);

            #endregion // Note Text //

            #region // Private //

            MapQuaberiaValueToActValue(() => actType.IsPrivate,
                value => actType.IsPrivate = value,
                () => quaberiaType.Private,
                value => quaberiaType.Private = value,
                "Private",
                quaberiaType,
                false);

            #endregion // Private //
        }

        /// <summary>
        /// Returns notes of a linked contact, company, opportunity or group whose edit date falls
        /// within the window. Any other entity, including null, yields null.
        /// </summary>
        public override NoteList GetActRecords(ISupportDataExchangeEntity linkedRecord)
        {
            NoteList rtnVal = null;

            // Full exports start the window at EarliestActDate; other export types start at the
            // configured modified time. The window always ends at the current time.
            DateTime modifiedDateTime = _exportSetting.ExportType == ExportTypeEnum.All ? EarliestActDate : _exportSetting.DateTimeModified;
            DateFilterCriteria dateFilter = new DateFilterCriteria(LookupFieldDescriptorFromCache(NoteEditDate, true), modifiedDateTime, DateTime.Now);

            IFilterCriteria[] filterCriteria = { dateFilter };

            if (linkedRecord is Contact)
            {
                rtnVal = _actFramework.Notes.GetNotes(null, (Contact)linkedRecord, filterCriteria, false);
            }
            else if (linkedRecord is Company)
            {
                // Companies and groups pass AggregationType.None to the overload that takes it,
                // while contacts and opportunities use overloads without it.
                rtnVal = _actFramework.Notes.GetNotes(null, (Company)linkedRecord, AggregationType.None, filterCriteria, false);
            }
            else if (linkedRecord is Opportunity)
            {
                rtnVal = _actFramework.Notes.GetNotes(null, (Opportunity)linkedRecord, filterCriteria, false);
            }
            else if (linkedRecord is Group)
            {
                rtnVal = _actFramework.Notes.GetNotes(null, (Group)linkedRecord, AggregationType.None, filterCriteria, false);
            }
            return rtnVal;
        }

        public override DateTime GetLastModifiedDateFromActType(Note actType)
        {
            // Reports the note's EditDate as its last-modified time.
            return actType.EditDate;
        }
    }
}
