// Stand-in for the Act! CRM framework (Act.Framework): activities (scheduled calls, meetings, to-dos)
// and their manager, over the stand-in database's "activity" records. An activity holds its
// scheduled contacts, companies, groups, opportunities and resources under the links "contacts",
// "companies", "groups", "opportunities" and "resources".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Act.Framework.ActivityResources;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;

namespace Act.Framework.Activities
{
    public enum FirstInstanceRestriction
    {
        None,
        NoRestriction,
        RetrieveAllInstance
    }

    public enum ActivityField
    {
        StartDate,
        EndDate,
        EditDate
    }

    /// <summary>An activity type (call, meeting, to-do ...).</summary>
    public partial class ActivityType
    {
        public ActivityType(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public partial class ActivityPriority
    {
        public ActivityPriority(string name) { Name = name; IsActive = true; }
        public string Name { get; private set; }
        public bool IsActive { get; set; }
    }

    /// <summary>A field of activities to sort or filter by.</summary>
    public partial class ActivityFieldDescriptor
    {
        public ActivityFieldDescriptor(ActivityField field) { Field = field; }
        public ActivityField Field { get; private set; }

        internal DateTime ValueOf(Activity activity)
        {
            switch (Field)
            {
                case ActivityField.EndDate: return activity.EndTime;
                case ActivityField.EditDate: return activity.EditDate;
                default: return activity.StartTime;
            }
        }
    }

    public partial class ActivitySortCriteria : SortCriteria
    {
        public ActivitySortCriteria(ActivityFieldDescriptor field, ListSortDirection direction)
            : base("TBL_ACTIVITY." + (field.Field == ActivityField.EndDate ? "ENDTIME" : field.Field == ActivityField.EditDate ? "EDITDATE" : "STARTTIME"), direction) { }
    }

    /// <summary>Keeps the activities whose field falls in a date range.</summary>
    public partial class ActivityDateFilterCriteria : IFilterCriteria
    {
        private readonly ActivityFieldDescriptor _field;
        private readonly DateTime _from;
        private readonly DateTime _to;

        public ActivityDateFilterCriteria(ActivityFieldDescriptor field, DateTime from, DateTime to)
        {
            _field = field;
            _from = from;
            _to = to;
        }

        public bool Matches(Act.Framework.Entities.Entity entity)
        {
            DateTime value = _field.ValueOf((Activity)entity);
            return value >= _from && value <= _to;
        }
    }

    /// <summary>A contact scheduled with an activity (Key is the contact id).</summary>
    public partial class ActivityContact
    {
        public ActivityContact(Guid key) { Key = key; }
        public Guid Key { get; private set; }
    }

    /// <summary>The contacts scheduled with an activity.</summary>
    public partial class ActivityContactCollection : List<ActivityContact>
    {
        private readonly Activity _activity;

        internal ActivityContactCollection(Activity activity)
        {
            _activity = activity;
            AddRange(activity.Record.GetLinks("contacts").Select(id => new ActivityContact(id)));
        }

        public void Add(Contact contact)
        {
            if (this.Any(c => c.Key == contact.ID)) return;
            Add(new ActivityContact(contact.ID));
            _activity.Record.GetLinks("contacts").Add(contact.ID);
        }
    }

    public partial class Activity : MutableEntity, ISupportDataExchangeEntity
    {
        private ActivityContactCollection _contacts;
        private ActivityResourceCollection _resources;

        internal Activity(ActFramework framework, ActRecord record) : base(framework, record) { }

        public Guid ActivityId { get { return ID; } }
        public string Regarding { get { return Get<string>("REGARDING"); } set { Set("REGARDING", value); } }
        public string Details { get { return Get<string>("DETAILS"); } set { Set("DETAILS", value); } }
        public string Location { get { return Get<string>("LOCATION"); } set { Set("LOCATION", value); } }
        public DateTime StartTime { get { return Get<DateTime>("STARTTIME"); } set { Set("STARTTIME", value); } }
        public DateTime EndTime { get { return Get<DateTime>("ENDTIME"); } set { Set("ENDTIME", value); } }
        public bool IsTimeless { get { return Get<bool>("ISTIMELESS"); } set { Set("ISTIMELESS", value); } }
        public bool IsCleared { get { return Get<bool>("ISCLEARED"); } set { Set("ISCLEARED", value); } }
        public bool IsAlarmCleared { get { return Get<bool>("ISALARMCLEARED"); } set { Set("ISALARMCLEARED", value); } }
        public bool IsPrivate { get { return Get<bool>("ISPRIVATE"); } set { Set("ISPRIVATE", value); } }
        public bool UseAllDayBanner { get { return Get<bool>("USEBANNER"); } set { Set("USEBANNER", value); } }
        public bool SendAsEmail { get { return Get<bool>("SENDASEMAIL"); } set { Set("SENDASEMAIL", value); } }
        public string PriorityName { get { return Get<string>("PRIORITY"); } set { Set("PRIORITY", value); } }
        public Guid OrganizeUserId { get { return Get<Guid>("ORGANIZEUSERID"); } set { Set("ORGANIZEUSERID", value); } }
        public Guid CreateUserId { get { return Get<Guid>("CREATEUSERID"); } }

        public System.Drawing.Color BannerColor
        {
            get { string name = Get<string>("BANNERCOLOR"); return string.IsNullOrEmpty(name) ? System.Drawing.Color.Empty : System.Drawing.Color.FromName(name); }
            set { Set("BANNERCOLOR", value.Name); }
        }

        public ActivityType Type
        {
            get { return new ActivityType(Get<string>("ACTIVITYTYPE") ?? "Call"); }
            set { Set("ACTIVITYTYPE", value == null ? null : value.Name); }
        }

        public Attachment Attachment
        {
            get { string file = Get<string>("ATTACHMENT"); return string.IsNullOrEmpty(file) ? null : new Attachment(file, file); }
            set { Set("ATTACHMENT", value == null ? null : value.FileName); }
        }

        public bool HasAttachment { get { return !string.IsNullOrEmpty(Get<string>("ATTACHMENT")); } }

        public ActivityContactCollection ActivityContacts { get { return _contacts ?? (_contacts = new ActivityContactCollection(this)); } }
        public ActivityResourceCollection Resources { get { return _resources ?? (_resources = new ActivityResourceCollection(this)); } }

        public CompanyList GetCompanies() { return Own<CompanyList, Company>("companies", "company"); }
        public GroupList GetGroups() { return Own<GroupList, Group>("groups", "group"); }
        public OpportunityList GetOpportunities() { return Own<OpportunityList, Opportunity>("opportunities", "opportunity"); }
        public void SetCompanies(CompanyList companies) { SetOwn("companies", companies); }
        public void SetGroups(GroupList groups) { SetOwn("groups", groups); }
        public void SetOpportunities(OpportunityList opportunities) { SetOwn("opportunities", opportunities); }
    }

    public partial class ActivityList : EntityList<Activity>
    {
    }

    public partial class ActivityManager : EntityManager<Activity, ActivityList>
    {
        internal ActivityManager(ActFramework framework) : base(framework, "activity") { }

        /// <summary>The latest date an activity can have.</summary>
        public readonly DateTime MAX_SMALL_DATE_TIME = new DateTime(2079, 6, 6);

        public Activity CreateActivity()
        {
            Activity activity = Create();
            activity.StartTime = DateTime.Now;
            activity.EndTime = activity.StartTime;
            return activity;
        }

        public void DeleteActivity(Activity activity, object options, bool deleteAllInstances) { Delete(activity); }

        public ActivityType GetActivityType(string name) { return new ActivityType(name); }

        /// <summary>The priorities Act! offers.</summary>
        public ActivityPriority[] GetActivityPriorities(bool includeInactive)
        {
            return new[] { new ActivityPriority("Low"), new ActivityPriority("Medium"), new ActivityPriority("High") };
        }

        public ActivityList GetActivityInstancesByActivityId(Guid[] ids) { return GetByID(null, ids); }

        private ActivityList Linked(string linkName, Guid id, SortCriteria[] sortCriteria, IFilterCriteria[] filter)
        {
            IEnumerable<ActRecord> records = Framework.Database.Records(Kind).Where(r => r.Links.ContainsKey(linkName) && r.Links[linkName].Contains(id));
            ActivityList list = ListOf(records);
            if (filter != null) list.RemoveAll(a => !filter.All(f => f.Matches(a)));
            return list.Sorted(sortCriteria);
        }

        public ActivityList GetActivitiesForContact(Contact contact, FirstInstanceRestriction restriction) { return Linked("contacts", contact.ID, null, null); }
        public ActivityList GetActivitiesForContact(SortCriteria sortCriteria, IFilterCriteria[] filter, Contact contact, DateTime from, DateTime to, FirstInstanceRestriction restriction) { return Linked("contacts", contact.ID, new[] { sortCriteria }, filter); }
        public ActivityList GetActivitiesForCompany(Company company, FirstInstanceRestriction restriction, bool includeContacts = false) { return Linked("companies", company.ID, null, null); }
        public ActivityList GetActivitiesForCompany(SortCriteria sortCriteria, IFilterCriteria[] filter, Company company, DateTime from, DateTime to, FirstInstanceRestriction restriction, bool includeContacts) { return Linked("companies", company.ID, new[] { sortCriteria }, filter); }
        public ActivityList GetActivitiesForGroups(Group group, FirstInstanceRestriction restriction) { return Linked("groups", group.ID, null, null); }
        public ActivityList GetActivitiesForGroups(SortCriteria sortCriteria, IFilterCriteria[] filter, Group group, DateTime from, DateTime to, FirstInstanceRestriction restriction, bool includeContacts) { return Linked("groups", group.ID, new[] { sortCriteria }, filter); }
        public ActivityList GetActivitiesForOpportunities(Opportunity opportunity, FirstInstanceRestriction restriction, bool includeContacts = false) { return Linked("opportunities", opportunity.ID, null, null); }
        public ActivityList GetActivitiesForOpportunities(SortCriteria sortCriteria, IFilterCriteria[] filter, Opportunity opportunity, DateTime from, DateTime to, FirstInstanceRestriction restriction, bool includeContacts) { return Linked("opportunities", opportunity.ID, new[] { sortCriteria }, filter); }
    }
}

namespace Act.Framework.ActivityResources
{
    /// <summary>A resource (room, equipment) that activities book; stored as "resource" records.</summary>
    public partial class ActivityResource
    {
        internal ActivityResource(ActRecord record) { Record = record; }

        internal ActRecord Record { get; private set; }
        public Guid ID { get { return Record.Id; } }
        public string Name { get { return (string)Record["TBL_RESOURCE.NAME"]; } }
        public string Description { get { return (string)Record["TBL_RESOURCE.DESCRIPTION"]; } }
        public bool IsLocation { get { return true.Equals(Record["TBL_RESOURCE.ISLOCATION"]); } }

        public override bool Equals(object obj) { return obj is ActivityResource && ((ActivityResource)obj).ID == ID; }
        public override int GetHashCode() { return ID.GetHashCode(); }
    }

    public partial class ActivityResourceCollection : List<ActivityResource>
    {
        private readonly Act.Framework.Activities.Activity _activity;

        internal ActivityResourceCollection(Act.Framework.Activities.Activity activity)
        {
            _activity = activity;
            AddRange(activity.Record.GetLinks("resources").Select(id => activity.Framework.Database.Find("resource", id)).Where(r => r != null).Select(r => new ActivityResource(r)));
        }

        public new void Add(ActivityResource resource)
        {
            base.Add(resource);
            _activity.Record.GetLinks("resources").Add(resource.ID);
        }
    }

    public partial class ActivityResourceManager
    {
        private readonly ActFramework _framework;

        internal ActivityResourceManager(ActFramework framework) { _framework = framework; }

        public ActivityResource[] GetResources()
        {
            return _framework.Database.Records("resource").Select(r => new ActivityResource(r)).ToArray();
        }

        public ActivityResource CreateActivityResource(string name, string description, bool isLocation)
        {
            ActRecord record = new ActRecord("resource", Guid.NewGuid());
            record["TBL_RESOURCE.NAME"] = name;
            record["TBL_RESOURCE.DESCRIPTION"] = description;
            record["TBL_RESOURCE.ISLOCATION"] = isLocation;
            _framework.Database.Put(record);
            return new ActivityResource(record);
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    /// <summary>A file attached to a record: its file name and display name.</summary>
    public partial class Attachment
    {
        public Attachment(string fileName, string displayName)
        {
            FileName = fileName;
            DisplayName = displayName;
        }

        public string FileName { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>Whose attachment a new attachment is.</summary>
    public partial struct AttachmentMate
    {
    }

    public partial class SupplementalFileManager
    {
        private readonly ActFramework _framework;

        internal SupplementalFileManager(ActFramework framework) { _framework = framework; }

        /// <summary>Copies the file into the database's Attachments folder and names the copy.</summary>
        public Attachment CreateAttachment(AttachmentMate mate, string fileName, string displayName, bool deleteOriginal)
        {
            string folder = System.IO.Path.Combine(_framework.Database.Folder, "Attachments");
            System.IO.Directory.CreateDirectory(folder);
            string copy = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(fileName));
            System.IO.File.Copy(fileName, copy, true);
            if (deleteOriginal) System.IO.File.Delete(fileName);
            return new Attachment(copy, displayName);
        }

        /// <summary>Names the file where it is, without copying it.</summary>
        public Attachment CreateShortcutAttachment(AttachmentMate mate, string fileName, string displayName, bool deleteOriginal)
        {
            return new Attachment(fileName, displayName);
        }
    }
}

namespace Act.Framework.ComponentModel
{
    /// <summary>A condition that listed records must meet.</summary>
    public partial interface IFilterCriteria
    {
        bool Matches(Act.Framework.Entities.Entity entity);
    }

    /// <summary>Keeps the records whose date field falls in a range.</summary>
    public partial class DateFilterCriteria : IFilterCriteria
    {
        private readonly DBFieldDescriptor _field;
        private readonly DateTime _from;
        private readonly DateTime _to;

        public DateFilterCriteria(DBFieldDescriptor field, DateTime from, DateTime to)
        {
            _field = field;
            _from = from;
            _to = to;
        }

        public bool Matches(Act.Framework.Entities.Entity entity)
        {
            object value = _field == null ? null : _field.GetValue(entity);
            return value is DateTime && (DateTime)value >= _from && (DateTime)value <= _to;
        }
    }
}
