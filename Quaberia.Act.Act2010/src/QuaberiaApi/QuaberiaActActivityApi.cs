/*
 * Converts activities between Act! framework activity objects and the Quaberia Activity object, in
 * both directions, on top of a linkable base class that supplies the value and link mapping
 * helpers. Export goes through PopulateQuaberiaTypeFromActType. It copies dates, flags, resources
 * and details, and collects links to contacts, companies, groups and opportunities, each filtered
 * by the export setting and by a per-link export setting. Import goes through CreateNewActType and
 * then PopulateActTypeFromQuaberiaType, which write values back, add contacts and resources, and
 * reassign company, group and opportunity links through the sibling APIs. The mapping methods use
 * those sibling APIs, which are injected through write-only properties after construction, so they
 * must be set before any conversion runs.
 */
using System;
using System.Collections.Generic;
using Act.Framework.Activities;
using Act.Framework.ActivityResources;
using Quaberia.Act.Objects;
using Act.Framework.Contacts;
using Quaberia.Core.Interfaces;
using Act.Framework;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using System.Linq;
using System.ComponentModel;
using Act.Shared;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Activity = Quaberia.Act.Objects.Activity;
using Contact = Act.Framework.Contacts.Contact;
using Company = Act.Framework.Companies.Company;
using Group = Act.Framework.Groups.Group;
using Opportunity = Act.Framework.Opportunities.Opportunity;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// Binds the base class to the Quaberia Activity, the Act! Activity and Act!'s ActivityList, so
    /// the base helpers work on activities.
    /// </summary>
    public class QuaberiaActActivityApi : QuaberiaActApiLinkableBase<Activity, global::Act.Framework.Activities.Activity, ActivityList>
    {
        /// <summary>
        /// Sibling APIs used to resolve linked contacts, companies, groups and opportunities; they
        /// stay null until the internal setters below assign them.
        /// </summary>
        protected QuaberiaActContactApi _quaberiaActContactApi;
        protected QuaberiaActCompanyApi _quaberiaActCompanyApi;
        protected QuaberiaActGroupApi _quaberiaActGroupApi;
        protected QuaberiaActOpportunityApi _quaberiaActOpportunityApi;

        /// <summary>
        /// Setters only, with no getters, so the APIs can be wired up after all of them are
        /// constructed; the fields are read only inside this class hierarchy.
        /// </summary>
        internal QuaberiaActContactApi QuaberiaActContactApi { set { _quaberiaActContactApi = value; } }
        internal QuaberiaActCompanyApi QuaberiaActCompanyApi { set { _quaberiaActCompanyApi = value; } }
        internal QuaberiaActGroupApi QuaberiaActGroupApi { set { _quaberiaActGroupApi = value; } }
        internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi { set { _quaberiaActOpportunityApi = value; } }

        /// <summary>
        /// Per-link export settings, passed to RetrieveQuaberiaLinksFromActLinks for each link kind
        /// during export.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _companyExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _opportunityExportSetting;

        /// <summary>
        /// Hands the activity field descriptors to the base class; each link setting defaults to
        /// None when the caller omits it.
        /// </summary>
        internal QuaberiaActActivityApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, ExportSetting exportSetting, LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None, 
            LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None) : base(actFramework, log, truth, activeWorkflowId, actFramework.Activities.GetFieldDescriptors(), exportSetting)
        {
            _contactExportSetting = contactExportSetting;
            _companyExportSetting = companyExportSetting;
            _groupExportSetting = groupExportSetting;
            _opportunityExportSetting = opportunityExportSetting;
        }

        protected override Activity PopulateQuaberiaTypeFromActType(global::Act.Framework.Activities.Activity actType)
        {
            Activity rtnVal = new Activity();

            // The type is exported by name, and CreateNewActType looks the name up again with
            // GetActivityType on import.
            rtnVal.ActivityType = actType.Type.Name;

            // The date part is always kept, but timeless activities get null times. For example, a
            // timed activity at 14:30 yields StartDate at midnight of that day and StartTime
            // carrying 14:30.
            rtnVal.StartDate = actType.StartTime.Date;
            rtnVal.StartTime = actType.IsTimeless ? (DateTime?)null : actType.StartTime;
            rtnVal.EndDate = actType.EndTime.Date;
            rtnVal.EndTime = actType.IsTimeless ? (DateTime?)null : actType.EndTime;
            rtnVal.IsTimeless = actType.IsTimeless;


            // These two export mappings pass treatDefaultAsIgnoreable as true, while the matching
            // import mappings in PopulateActTypeFromQuaberiaType use the helper's default.
            MapQuaberiaValueToActValue(() => actType.IsCleared,
                value => actType.IsCleared = value,
                () => rtnVal.IsCleared,
                value => rtnVal.IsCleared = value, "Is Cleared", rtnVal, treatDefaultAsIgnoreable: true);

            MapQuaberiaValueToActValue(() => actType.IsAlarmCleared,
                value => actType.IsAlarmCleared = value,
                () => rtnVal.IsAlarmCleared,
                value => rtnVal.IsAlarmCleared = value, "Is Alarm Cleared", rtnVal, treatDefaultAsIgnoreable: true);

            rtnVal.UseBanner = actType.UseAllDayBanner;

            var activityContacts = new List<Guid>();
            foreach (global::Act.Framework.Activities.ActivityContact actActivityContact in actType.ActivityContacts)
            {
                // A contact is kept when every record is exported, or when its last edit is
                // strictly later than DateTimeModified. For example, with the cutoff at 12:00:00,
                // a contact edited at exactly 12:00:00 is dropped and one edited at 12:00:01 is
                // kept.
                if (_exportSetting.ExportType == ExportTypeEnum.All || !(_quaberiaActContactApi.GetLastModifiedDateFromActType(_quaberiaActContactApi.GetActTypeById(actActivityContact.Key)) <= _exportSetting.DateTimeModified))
                {
                    activityContacts.Add(actActivityContact.Key);
                }
            }

            // The contact list is built only when RetrieveQuaberiaLinksFromActLinks invokes it. If
            // every contact was filtered out, the id array passed in is empty.
            var getDest = new Func<ContactList>(() => _actFramework.Contacts.GetContactsByID(null, activityContacts.ToArray()));
            RetrieveQuaberiaLinksFromActLinks(rtnVal.ScheduleWithContacts, _quaberiaActContactApi, getDest, _contactExportSetting);


            rtnVal.SendInvitationEmail = actType.SendAsEmail;

            // Companies, groups and opportunities are fetched lazily through each sibling API's
            // GetActRecords, with this activity as the linked record, so the fetch only happens if
            // the base helper calls the delegate.
            var getCompanies = new Func<CompanyList>(() => _quaberiaActCompanyApi.GetActRecords(actType));
            RetrieveQuaberiaLinksFromActLinks(rtnVal.AssociateWithCompanies, _quaberiaActCompanyApi, getCompanies, _companyExportSetting);

            var getGroups = new Func<GroupList>(() => _quaberiaActGroupApi.GetActRecords(actType));
            RetrieveQuaberiaLinksFromActLinks(rtnVal.AssociateWithGroups, _quaberiaActGroupApi, getGroups, _groupExportSetting);

            var getOpportunities = new Func<OpportunityList>(() => _quaberiaActOpportunityApi.GetActRecords(actType));
            RetrieveQuaberiaLinksFromActLinks(rtnVal.AssociateWithOpportunities, _quaberiaActOpportunityApi, getOpportunities, _opportunityExportSetting);

            rtnVal.Regarding = actType.Regarding;

            // Each Act! resource becomes a new Resource with its name, description and location
            // flag; import matches resources by Name alone.
            foreach (ActivityResource resource in actType.Resources)
            {
                Resource rsc = new Resource();

                rsc.Name = resource.Name;
                rsc.Description = resource.Description;
                rsc.Location = resource.IsLocation;
                rtnVal.Resources.Add(rsc);
            }

            rtnVal.Location = actType.Location;
            rtnVal.Priority = actType.PriorityName;
            // The banner colour travels by name; PopulateActTypeFromQuaberiaType turns it back
            // into a colour with Color.FromName.
            rtnVal.Colour = actType.BannerColor.Name;

            // The organizing user becomes the Schedule For contact link; both a getter and a
            // setter for OrganizeUserId are supplied, so the same helper can map it the other way.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.OrganizeUserId, id => actType.OrganizeUserId = id,
                () => rtnVal.ScheduleFor, contactLink => rtnVal.ScheduleFor = contactLink, rtnVal, "Schedule For", true);


            //Not Importable, it's possible to set this and create it correctly, but we get overwritten by ACT at a point
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.CreateUserId, null,
                () => rtnVal.ScheduledBy, contactLink => rtnVal.ScheduledBy = contactLink, rtnVal, "Scheduled By", true);

            // The raw details go to DetailsRtf, and Details holds the plain text made from them by
            // GetPlainText. Import maps only Details back.
            rtnVal.DetailsRtf = actType.Details;
            rtnVal.Details = GetPlainText(rtnVal.DetailsRtf);
            // An activity with no attachment gets an empty string, not null.
            rtnVal.Attachment = actType.HasAttachment ? actType.Attachment.FileName : String.Empty;
            rtnVal.Private = actType.IsPrivate;

            return rtnVal;
        }

        protected override global::Act.Framework.Activities.Activity CreateNewActType(Activity quaberiaType)
        {
            // A new activity is saved straight away, with only its type and scheduled contacts
            // set. It is then reloaded by id, so the caller gets back the stored instance. The
            // remaining fields are presumably set afterwards through
            // PopulateActTypeFromQuaberiaType.
            var activityTemplate = _actFramework.Activities.CreateActivity();

            // A null or empty type name leaves whatever type CreateActivity gave the template.
            if (!String.IsNullOrEmpty(quaberiaType.ActivityType))
            {
                activityTemplate.Type = _actFramework.Activities.GetActivityType(quaberiaType.ActivityType);
            }
            // Existing contact links are read from the template's ActivityContacts, each mapped to
            // its contact by key. The returned ids are the contacts still to be added.
            var contactIdsToLink = UpdateAndRetrieveNewLinks("activity", quaberiaType.ScheduleWithContacts, _quaberiaActContactApi, () => { return activityTemplate.ActivityContacts; }, activityContact => { return _quaberiaActContactApi.GetActTypeById(activityContact.Key); });
            PopulateActivityContacts(activityTemplate.ActivityContacts, contactIdsToLink);

            activityTemplate.Update();

            return GetActTypeById(activityTemplate.ActivityId);
        }

        /// <summary>
        /// Adds each id's contact to the collection. Ids that resolve to no contact are skipped
        /// without error, and no duplicate check is made here.
        /// </summary>
        private void PopulateActivityContacts(ActivityContactCollection activityContactCollection, List<Guid> contactIdsToLink)
        {
            foreach (var id in contactIdsToLink)
            {
                var contact = _quaberiaActContactApi.GetActTypeById(id);
                if (contact != null)
                {
                    activityContactCollection.Add(contact);
                }
            }
        }

        protected override void PopulateActTypeFromQuaberiaType(global::Act.Framework.Activities.Activity actType, Activity quaberiaType)
        {
            //Line up start date and start time
            if (quaberiaType.StartDate.HasValue && quaberiaType.StartTime.HasValue)
            {
                // Joins the date part of StartDate with the time part of StartTime, down to whole
                // seconds, so milliseconds are dropped. For example, day D at 00:00 plus a time of
                // 09:15:30.250 gives day D at 09:15:30. If only one of the pair is set, neither
                // field is touched.
                var combinedDateTime = new DateTime(quaberiaType.StartDate.Value.Year, quaberiaType.StartDate.Value.Month, quaberiaType.StartDate.Value.Day,
                    quaberiaType.StartTime.Value.Hour, quaberiaType.StartTime.Value.Minute, quaberiaType.StartTime.Value.Second);
                // Both fields are overwritten on the incoming object, so the caller's instance is
                // changed as well.
                quaberiaType.StartDate = combinedDateTime;
                quaberiaType.StartTime = combinedDateTime;
            }
            //Line up end date and end time
            if (quaberiaType.EndDate.HasValue && quaberiaType.EndTime.HasValue)
            {
                // Joins EndDate and EndTime the same way as the start pair above.
                var combinedEndDateTime = new DateTime(quaberiaType.EndDate.Value.Year, quaberiaType.EndDate.Value.Month, quaberiaType.EndDate.Value.Day,
                    quaberiaType.EndTime.Value.Hour, quaberiaType.EndTime.Value.Minute, quaberiaType.EndTime.Value.Second);
                quaberiaType.EndDate = combinedEndDateTime;
                quaberiaType.EndTime = combinedEndDateTime;
            }

            // Start Date and Start Time both write actType.StartTime, and End Date and End Time
            // both write actType.EndTime, so for each pair the later mapping wins whenever both
            // are set. The combining steps above keep the two mappings of each pair from disagreeing.
            MapQuaberiaValueToActValue(() => actType.StartTime, value => actType.StartTime = value, () => quaberiaType.StartDate, value => quaberiaType.StartDate = value, "Start Date", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.StartTime, value => actType.StartTime = value, () => quaberiaType.StartTime, value => quaberiaType.StartTime = value, "Start Time", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.EndTime, value => actType.EndTime = value, () => quaberiaType.EndDate, value => quaberiaType.EndDate = value, "End Date", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.EndTime, value => actType.EndTime = value, () => quaberiaType.EndTime, value => quaberiaType.EndTime = value, "End Time", quaberiaType);

            // Timeless is mapped after the four time mappings, so it is applied to an activity
            // whose times are already set.
            MapQuaberiaValueToActValue(() => actType.IsTimeless, value => actType.IsTimeless = value, () => quaberiaType.IsTimeless, value => quaberiaType.IsTimeless = value, "Timeless", quaberiaType);

            MapQuaberiaValueToActValue(() => actType.UseAllDayBanner, value => actType.UseAllDayBanner = value, () => quaberiaType.UseBanner, value => quaberiaType.UseBanner = value, "Use Banner", quaberiaType);

            MapQuaberiaValueToActValue(() => actType.IsCleared, value => actType.IsCleared = value, () => quaberiaType.IsCleared, value => quaberiaType.IsCleared = value, "Is Cleared", quaberiaType);

            MapQuaberiaValueToActValue(() => actType.IsAlarmCleared, value => actType.IsAlarmCleared = value, () => quaberiaType.IsAlarmCleared, value => quaberiaType.IsAlarmCleared = value, "Is Alarm Cleared", quaberiaType);

            // Same contact-linking step as CreateNewActType, here on the existing activity;
            // contacts are only added, never removed, by this step.
            var contactIdsToLink = UpdateAndRetrieveNewLinks("activity", quaberiaType.ScheduleWithContacts, _quaberiaActContactApi, () => { return actType.ActivityContacts; }, activityContact => { return _quaberiaActContactApi.GetActTypeById(activityContact.Key); });
            PopulateActivityContacts(actType.ActivityContacts, contactIdsToLink);
            
            MapQuaberiaValueToActValue(() => actType.SendAsEmail, value => actType.SendAsEmail = value, () => quaberiaType.SendInvitationEmail, value => quaberiaType.SendInvitationEmail = value, "Send Invitation E-mail", quaberiaType);

            // Works out which company ids to apply, and AssignType then applies them. AssignType
            // gets this API, the activity id, and delegates that read or replace an activity's
            // companies and load companies by id.
            var linkedCompanyIdsToUpdate = UpdateAndRetrieveNewLinks("company", quaberiaType.AssociateWithCompanies, _quaberiaActCompanyApi, () => { return actType.GetCompanies(); });

            _quaberiaActCompanyApi.AssignType(this, actType.ActivityId, linkedCompanyIdsToUpdate,
                    actActivity => actActivity.GetCompanies(),
                    (actActivity, companyList) => actActivity.SetCompanies(companyList),
                    companyIds => _quaberiaActCompanyApi.GetCompaniesWithId(companyIds)
                    );

            // Groups follow the same pattern as companies, with the group API's lookup.
            var linkedGroupIdsToUpdate = UpdateAndRetrieveNewLinks("group", quaberiaType.AssociateWithGroups, _quaberiaActGroupApi, () => { return actType.GetGroups(); });

            _quaberiaActGroupApi.AssignType(this, actType.ActivityId, linkedGroupIdsToUpdate,
                    actActivity => actActivity.GetGroups(),
                    (actActivity, groupList) => actActivity.SetGroups(groupList),
                    groupIds => _quaberiaActGroupApi.GetGroupsWithId(groupIds)
                    );

            // Opportunities follow the same pattern, with the opportunity API's lookup.
            var linkedOpportunityIdsToUpdate = UpdateAndRetrieveNewLinks("opportunity", quaberiaType.AssociateWithOpportunities, _quaberiaActOpportunityApi, () => { return actType.GetOpportunities(); });

            _quaberiaActOpportunityApi.AssignType(this, actType.ActivityId, linkedOpportunityIdsToUpdate,
                    actActivity => actActivity.GetOpportunities(),
                    (actActivity, opportunityList) => actActivity.SetOpportunities(opportunityList),
                    opportuntiyIds => _quaberiaActOpportunityApi.GetOpportunitiesWithId(opportuntiyIds)
                    );

            MapQuaberiaValueToActValue(() => actType.Regarding, value => actType.Regarding = value, () => quaberiaType.Regarding, value => quaberiaType.Regarding = value, "Regarding", quaberiaType);

            // Each resource is matched to an existing Act! resource by name, created if none
            // matches, and attached only if the activity lacks it. Resources not listed are left
            // attached.
            foreach (var res in quaberiaType.Resources)
            {
                var resource = GetResource(res.Name);

                // A null Location flag counts as false when the resource is created.
                if (resource == null) { resource = _actFramework.ActivityResources.CreateActivityResource(res.Name, res.Description, res.Location.GetValueOrDefault()); }

                if (!actType.Resources.Contains(resource))
                {
                    actType.Resources.Add(resource);
                }
            }

            MapQuaberiaValueToActValue(() => actType.Location, value => actType.Location = value, () => quaberiaType.Location, value => quaberiaType.Location = value, "Location", quaberiaType);

            // An unknown priority name stops the whole import of this activity by throwing an
            // exception. GetPriority also marks a matched priority as active as a side effect. A
            // valid priority is then assigned to the activity by its name.
            if (quaberiaType.Priority != null && GetPriority(quaberiaType.Priority) == null)
            {
                throw new Exception(String.Format("The Priority name {0} is not valid for the current ACT! data being imported against, please ensure that you provide a valid priority name", quaberiaType.Priority)); 
            }

            MapQuaberiaValueToActValue(() => actType.PriorityName, value => actType.PriorityName = value, () => quaberiaType.Priority, value => quaberiaType.Priority = value, "Priority", quaberiaType);

            // The colour is assigned directly rather than through MapQuaberiaValueToActValue, and
            // only when a colour name was supplied.
            if (quaberiaType.Colour != null)
            {
                System.Drawing.Color colour = System.Drawing.Color.FromName(quaberiaType.Colour);
                actType.BannerColor = colour;
            }
            
            // The plain-text Details is written to actType.Details, the same property that export
            // reads into DetailsRtf.
            MapQuaberiaValueToActValue(() => actType.Details, value => actType.Details = value, () => quaberiaType.Details, value => quaberiaType.Details = value, "Details", quaberiaType);

            MapQuaberiaValueToActValue(() => actType.Attachment, value => actType.Attachment = value, () => quaberiaType.Attachment, value => quaberiaType.Attachment = value, "Attachment", quaberiaType);
            
            MapQuaberiaValueToActValue(() => actType.IsPrivate, value => actType.IsPrivate = value, () => quaberiaType.Private, value => quaberiaType.Private = value, "Private", quaberiaType);

            // Schedule For is mapped last. Scheduled By has no import mapping here.
            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.OrganizeUserId, id => actType.OrganizeUserId = id,
                () => quaberiaType.ScheduleFor, contactLink => quaberiaType.ScheduleFor = contactLink, quaberiaType, "Schedule For", true);
        }

        /// <summary>
        /// Returns the first priority, from GetActivityPriorities(false), whose name equals the
        /// given one exactly, comparing case-sensitively with string equality; it returns null when
        /// none matches.
        /// </summary>
        private ActivityPriority GetPriority(string priorityName)
        {
            ActivityPriority priority = null;
            foreach (ActivityPriority prio in _actFramework.Activities.GetActivityPriorities(false))
            {
                if (prio.Name == priorityName)
                {
                    priority = prio;
                    break;
                }
            }
            if (priority != null)
            {
                priority.IsActive = true;
            }

            return priority;
        }

        /// <summary>
        /// Scans every resource with no early exit, so if several share the name, the last one
        /// wins; it returns null when none matches.
        /// </summary>
        private ActivityResource GetResource(string resourceName)
        {
            ActivityResource rtrVal = null;
            foreach (ActivityResource resource in _actFramework.ActivityResources.GetResources())
            {
                if (resource.Name == resourceName) { rtrVal = resource; }
            }

            return rtrVal;
        }

        /// <summary>
        /// The activity id is what the base class uses as this record's identity.
        /// </summary>
        public override Guid GetIdFromActType(global::Act.Framework.Activities.Activity actType)
        {
            return actType.ActivityId;
        }

        /// <summary>
        /// Loads the activities for the given ids and turns the Act! list into a plain List through
        /// the base helper.
        /// </summary>
        public override List<global::Act.Framework.Activities.Activity> GetListOfActType(Guid[] ids)
        {
            return GetActListTypeAsList(_actFramework.Activities.GetActivityInstancesByActivityId(ids));
        }

        /// <summary>
        /// Removes the activity through the framework's DeleteActivity, passing null and true as
        /// its extra arguments.
        /// </summary>
        protected override void DeleteActType(global::Act.Framework.Activities.Activity activity)
        {
            _actFramework.Activities.DeleteActivity(activity, null, true);
        }

        /// <summary>
        /// Returns the activities linked to a contact, company, opportunity or group, or null for
        /// any other record type. Incremental exports sort by start date ascending and keep dates
        /// from DateTimeModified up to MAX_SMALL_DATE_TIME.
        /// </summary>
        public override ActivityList GetActRecords(global::Act.Framework.ComponentModel.ISupportDataExchangeEntity linkedRecord)
        {
            var sortFieldDescriptor = new ActivityFieldDescriptor(ActivityField.StartDate);
            var sortCriteria = new ActivitySortCriteria(sortFieldDescriptor, ListSortDirection.Ascending);

            var filterCriteria = new[]
            {
                new ActivityDateFilterCriteria(sortFieldDescriptor, _exportSetting.DateTimeModified, _actFramework.Activities.MAX_SMALL_DATE_TIME)
            };

            ActivityList actRecords = null;

            if (linkedRecord is Contact)
            {
                var contactLinkedRecord = (Contact)linkedRecord;
                if (_exportSetting.ExportType == ExportTypeEnum.All)
                {
                    actRecords = _actFramework.Activities.GetActivitiesForContact(contactLinkedRecord,
                            FirstInstanceRestriction.RetrieveAllInstance);
                }
                else
                {
                    actRecords = _actFramework.Activities.GetActivitiesForContact(sortCriteria, filterCriteria, contactLinkedRecord,
                            _exportSetting.DateTimeModified, _actFramework.Activities.MAX_SMALL_DATE_TIME, FirstInstanceRestriction.RetrieveAllInstance);
                }
            }
            else if (linkedRecord is Company)
            {
                var companyLinkedRecord = (Company)linkedRecord;
                if (_exportSetting.ExportType == ExportTypeEnum.All)
                {
                    actRecords = _actFramework.Activities.GetActivitiesForCompany(companyLinkedRecord,
                            FirstInstanceRestriction.RetrieveAllInstance);
                }
                else
                {
                    actRecords = _actFramework.Activities.GetActivitiesForCompany(sortCriteria, filterCriteria, companyLinkedRecord,
                            _exportSetting.DateTimeModified, _actFramework.Activities.MAX_SMALL_DATE_TIME, FirstInstanceRestriction.RetrieveAllInstance, true);
                }
            }
            else if (linkedRecord is Opportunity)
            {
                var oppLinkedRecord = (Opportunity)linkedRecord;
                // Opportunities always use the filtered overload; for a full export, only the date
                // bound passed beside the criteria drops to EarliestActDate.
                var lastModifiedDateTimeForAct = _exportSetting.ExportType == ExportTypeEnum.All ? EarliestActDate : _exportSetting.DateTimeModified;

                actRecords = _actFramework.Activities.GetActivitiesForOpportunities(sortCriteria, filterCriteria, oppLinkedRecord,
                        lastModifiedDateTimeForAct, _actFramework.Activities.MAX_SMALL_DATE_TIME, FirstInstanceRestriction.RetrieveAllInstance, true);
            }
            else if (linkedRecord is Group)
            {
                var groupLinkedRecord = (Group)linkedRecord;
                if (_exportSetting.ExportType == ExportTypeEnum.All)
                {
                    actRecords = _actFramework.Activities.GetActivitiesForGroups(groupLinkedRecord, FirstInstanceRestriction.RetrieveAllInstance);
                }
                else
                {
                    actRecords = _actFramework.Activities.GetActivitiesForGroups(sortCriteria, filterCriteria, groupLinkedRecord,
                        _exportSetting.DateTimeModified, _actFramework.Activities.MAX_SMALL_DATE_TIME, FirstInstanceRestriction.RetrieveAllInstance, true);
                }
            }

            return actRecords;
        }

        /// <summary>
        /// EditDate serves as the last-modified time that incremental export compares against
        /// DateTimeModified.
        /// </summary>
        public override DateTime GetLastModifiedDateFromActType(global::Act.Framework.Activities.Activity actType)
        {
            return actType.EditDate;
        }

        /// <summary>
        /// Saves the changes made to the activity through Update.
        /// </summary>
        protected override void UpdateActType(global::Act.Framework.Activities.Activity actType)
        {
            actType.Update();
        }
    }
}
