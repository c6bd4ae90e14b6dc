// Stand-in for the Act! CRM framework (Act.Framework): notes and histories and their managers,
// over the stand-in database's "note" and "history" records. Each holds the contacts, companies,
// groups and opportunities it is about under the links "contacts", "companies", "groups" and
// "opportunities".
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;

namespace Act.Framework
{
    /// <summary>A note or history: text, privacy, attachment and the records it is about.</summary>
    public abstract partial class LinkedEntity : MutableEntity, ISupportDataExchangeEntity
    {
        protected LinkedEntity(ActFramework framework, ActRecord record) : base(framework, record) { }

        public bool IsPrivate { get { return Get<bool>("ISPRIVATE"); } set { Set("ISPRIVATE", value); } }
        public Guid ManageUserID { get { return Get<Guid>("MANAGEUSERID"); } set { Set("MANAGEUSERID", value); } }
        public Guid CreateUserID { get { return Get<Guid>("CREATEUSERID"); } set { Set("CREATEUSERID", value); } }

        public Attachment Attachment
        {
            get { string file = Get<string>("ATTACHMENT"); return string.IsNullOrEmpty(file) ? null : new Attachment(file, Get<string>("ATTACHMENTNAME") ?? file); }
            set { Set("ATTACHMENT", value == null ? null : value.FileName); Set("ATTACHMENTNAME", value == null ? null : value.DisplayName); }
        }

        public string AttachmentFileName { get { return Get<string>("ATTACHMENT"); } }

        public ContactList ContactList { get { return Own<ContactList, Contact>("contacts", "contact"); } set { SetOwn("contacts", value); } }
        public CompanyList CompanyList { get { return Own<CompanyList, Company>("companies", "company"); } set { SetOwn("companies", value); } }
        public GroupList GroupList { get { return Own<GroupList, Group>("groups", "group"); } set { SetOwn("groups", value); } }
        public OpportunityList OpportunityList { get { return Own<OpportunityList, Opportunity>("opportunities", "opportunity"); } set { SetOwn("opportunities", value); } }
        public ContactList Contacts { get { return ContactList; } }
    }

    /// <summary>Lists notes or histories by the record they are about.</summary>
    public abstract partial class LinkedEntityManager<T, TList> : EntityManager<T, TList> where T : LinkedEntity where TList : EntityList<T>, new()
    {
        protected LinkedEntityManager(ActFramework framework, string kind) : base(framework, kind) { }

        protected TList About(string linkName, Entity about, SortCriteria[] sortCriteria, IFilterCriteria[] filter)
        {
            TList list = ListOf(Framework.Database.Records(Kind).Where(r => r.Links.ContainsKey(linkName) && r.Links[linkName].Contains(about.ID)));
            if (filter != null) list.RemoveAll(e => !filter.All(f => f.Matches(e)));
            return list.Sorted(sortCriteria);
        }
    }
}

namespace Act.Framework.Notes
{
    public partial class NoteType
    {
        public NoteType(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public partial class Note : LinkedEntity
    {
        internal Note(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string NoteText { get { return Get<string>("NOTETEXT"); } set { Set("NOTETEXT", value); } }
        public DateTime DisplayDate { get { return Get<DateTime>("DISPLAYDATE"); } set { Set("DISPLAYDATE", value); } }
    }

    public partial class NoteList : EntityList<Note>
    {
    }

    public partial class NoteManager : LinkedEntityManager<Note, NoteList>
    {
        internal NoteManager(ActFramework framework) : base(framework, "note") { }

        public NoteType[] GetNoteTypes() { return new[] { new NoteType("Note") }; }

        /// <summary>A new note about a contact (stored on its Update()).</summary>
        public Note CreateNote(NoteType noteType, string text, DateTime displayDate, bool isPrivate, Contact contact, Guid createUserId, Guid manageUserId)
        {
            Note note = Create();
            note.NoteText = text;
            note.DisplayDate = displayDate;
            note.IsPrivate = isPrivate;
            note.CreateUserID = createUserId;
            note.ManageUserID = manageUserId;
            note.Record.GetLinks("contacts").Add(contact.ID);
            return note;
        }

        public void DeleteNote(Note note) { Delete(note); }

        public NoteList GetNotes(SortCriteria[] sortCriteria, Contact contact) { return About("contacts", contact, sortCriteria, null); }
        public NoteList GetNotes(SortCriteria[] sortCriteria, Contact contact, IFilterCriteria[] filter, bool includePrivate) { return About("contacts", contact, sortCriteria, filter); }
        public NoteList GetNotes(SortCriteria[] sortCriteria, Opportunity opportunity, IFilterCriteria[] filter, bool includePrivate) { return About("opportunities", opportunity, sortCriteria, filter); }
        public NoteList GetNotes(SortCriteria[] sortCriteria, Company company, AggregationType aggregation, IFilterCriteria[] filter = null, bool includePrivate = true) { return About("companies", company, sortCriteria, filter); }
        public NoteList GetNotes(SortCriteria[] sortCriteria, Group group, AggregationType aggregation, IFilterCriteria[] filter = null, bool includePrivate = true) { return About("groups", group, sortCriteria, filter); }
    }
}

namespace Act.Framework.Histories
{
    /// <summary>A history type (its name) and the result item chosen for it.</summary>
    public partial class HistoryType
    {
        public HistoryType(string name) { Name = name; }
        public string Name { get; private set; }
        public Guid HistoryTypeGuid { get; set; }
    }

    public partial class HistorySortCriteria : SortCriteria
    {
        public HistorySortCriteria(string fieldName, System.ComponentModel.ListSortDirection direction) : base(fieldName, direction) { }
    }

    public partial class History : LinkedEntity
    {
        internal History(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string Regarding { get { return Get<string>("REGARDING"); } set { Set("REGARDING", value); } }
        public string Details { get { return Get<string>("DETAILS"); } set { Set("DETAILS", value); } }
        public DateTime StartTime { get { return Get<DateTime>("STARTTIME"); } set { Set("STARTTIME", value); } }
        public DateTime EndTime { get { return Get<DateTime>("ENDTIME"); } set { Set("ENDTIME", value); } }

        public HistoryType HistoryType
        {
            get { return new HistoryType(Get<string>("HISTORYTYPE")) { HistoryTypeGuid = Get<Guid>("RESULTID") }; }
            set { Set("HISTORYTYPE", value == null ? null : value.Name); Set("RESULTID", value == null ? (object)null : value.HistoryTypeGuid); }
        }
    }

    public partial class PicklistItem
    {
        public PicklistItem(Guid id, string value) { ID = id; Value = value; }
        public Guid ID { get; private set; }
        public string Value { get; private set; }
    }

    public partial class PicklistItemCollection : List<PicklistItem>
    {
        public PicklistItem FindByStringValue(string value, bool ignoreCase)
        {
            return this.FirstOrDefault(i => string.Equals(i.Value, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }
    }

    public partial class Picklist
    {
        public Picklist(IEnumerable<PicklistItem> items)
        {
            Items = new PicklistItemCollection();
            Items.AddRange(items);
        }

        public PicklistItemCollection Items { get; private set; }
    }

    public partial class HistoryList : EntityList<History>
    {
    }

    public partial class HistoryManager : LinkedEntityManager<History, HistoryList>
    {
        internal HistoryManager(ActFramework framework) : base(framework, "history") { }

        public History CreateHistory()
        {
            History history = Create();
            history.StartTime = DateTime.Now;
            history.EndTime = history.StartTime;
            return history;
        }

        public void DeleteHistory(History history) { Delete(history); }

        public HistoryType GetHistoryType(string name) { return new HistoryType(name); }

        /// <summary>The results a history of the type can have (the database's "historyresult" records of that type).</summary>
        public Picklist GetPicklistForHistoryType(HistoryType historyType)
        {
            return new Picklist(Framework.Database.Records("historyresult")
                .Where(r => string.Equals((string)r["TBL_HISTORYRESULT.TYPE"], historyType.Name, StringComparison.OrdinalIgnoreCase))
                .Select(r => new PicklistItem(r.Id, (string)r["TBL_HISTORYRESULT.VALUE"])));
        }

        public HistoryList GetHistories(SortCriteria[] sortCriteria, Contact contact) { return About("contacts", contact, sortCriteria, null); }
        public HistoryList GetHistories(SortCriteria[] sortCriteria, Contact contact, IFilterCriteria[] filter, bool includePrivate) { return About("contacts", contact, sortCriteria, filter); }
        public HistoryList GetHistories(SortCriteria[] sortCriteria, Opportunity opportunity, IFilterCriteria[] filter, bool includePrivate) { return About("opportunities", opportunity, sortCriteria, filter); }
        public HistoryList GetHistories(SortCriteria[] sortCriteria, Company company, AggregationType aggregation, IFilterCriteria[] filter = null, bool includePrivate = true) { return About("companies", company, sortCriteria, filter); }
        public HistoryList GetHistories(SortCriteria[] sortCriteria, Group group, AggregationType aggregation, IFilterCriteria[] filter = null, bool includePrivate = true) { return About("groups", group, sortCriteria, filter); }
    }
}
