// Stand-in for the Act! CRM framework (Act.Framework): the framework object. LogOn opens the
// database folder that the connection names (see ActDatabase) and checks the user name and
// password against its users; a wrong name or password, or a missing database, is refused with an
// exception. The record managers work on the open database.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Activities;
using Act.Framework.ActivityResources;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;

namespace Act.Framework
{
    public partial class ActFramework : IDisposable
    {
        private ActDatabase _database;
        private ActUserRecord _user;

        public bool IsLoggedOn { get { return _database != null; } }

        internal ActDatabase Database
        {
            get
            {
                if (_database == null) throw new InvalidOperationException("Not logged on to an Act! database.");
                return _database;
            }
        }

        public void LogOn(string userName, string password, string host, string databaseName)
        {
            string folder = ActDatabase.ResolveFolder(host, databaseName);
            if (!ActDatabase.Exists(folder))
                throw new InvalidOperationException($"The Act! database '{databaseName}' could not be found on '{host}'.");

            ActDatabase database = ActDatabase.Open(folder);
            ActUserRecord user = database.FindUser(userName ?? string.Empty);
            if (user == null || user.Password != (password ?? string.Empty))
                throw new UnauthorizedAccessException("The user name or password is not valid.");

            _database = database;
            _user = user;
        }

        public void LogOff()
        {
            _database = null;
            _user = null;
        }

        public void Dispose()
        {
            LogOff();
        }

        public User CurrentUser { get { return new User(_user); } }

        private ContactManager _contacts;
        private CompanyManager _companies;
        private GroupManager _groups;
        private OpportunityManager _opportunities;
        private ProductManager _products;
        private ActivityManager _activities;
        private NoteManager _notes;
        private HistoryManager _histories;
        private UserManager _users;
        private LookupManager _lookups;
        private ActivityResourceManager _activityResources;
        private SupplementalFileManager _supplementalFiles;

        public ContactManager Contacts { get { return _contacts ?? (_contacts = new ContactManager(this)); } }
        public CompanyManager Companies { get { return _companies ?? (_companies = new CompanyManager(this)); } }
        public GroupManager Groups { get { return _groups ?? (_groups = new GroupManager(this)); } }
        public OpportunityManager Opportunities { get { return _opportunities ?? (_opportunities = new OpportunityManager(this)); } }
        public ProductManager Products { get { return _products ?? (_products = new ProductManager(this)); } }
        public ActivityManager Activities { get { return _activities ?? (_activities = new ActivityManager(this)); } }
        public NoteManager Notes { get { return _notes ?? (_notes = new NoteManager(this)); } }
        public HistoryManager Histories { get { return _histories ?? (_histories = new HistoryManager(this)); } }
        public UserManager Users { get { return _users ?? (_users = new UserManager(this)); } }
        public LookupManager Lookups { get { return _lookups ?? (_lookups = new LookupManager(this)); } }
        public ActivityResourceManager ActivityResources { get { return _activityResources ?? (_activityResources = new ActivityResourceManager(this)); } }
        public SupplementalFileManager SupplementalFileManager { get { return _supplementalFiles ?? (_supplementalFiles = new SupplementalFileManager(this)); } }

        #region Entities
        /// <summary>Wraps a copy of a stored record in the entity of its kind.</summary>
        internal Entity Wrap(ActRecord record)
        {
            ActRecord copy = record.Clone();
            switch (copy.Kind.ToLowerInvariant())
            {
                case "contact": return new Contact(this, copy);
                case "company": return new Company(this, copy);
                case "group": return new Group(this, copy);
                case "opportunity": return new Opportunity(this, copy);
                case "product": return new Product(this, copy);
                case "opportunityproduct": return new OpportunityProduct(this, copy);
                case "activity": return new Activity(this, copy);
                case "note": return new Note(this, copy);
                case "history": return new History(this, copy);
                default: throw new InvalidOperationException($"Unknown record kind {copy.Kind}.");
            }
        }

        internal TList ListOf<TList, T>(IEnumerable<ActRecord> records) where TList : List<T>, new() where T : Entity
        {
            TList list = new TList();
            list.AddRange(records.Select(r => (T)Wrap(r)));
            return list;
        }

        internal TList ListOf<TList, T>(string kind, IEnumerable<Guid> ids) where TList : List<T>, new() where T : Entity
        {
            if (ids == null) return ListOf<TList, T>(Database.Records(kind));
            return ListOf<TList, T>(ids.Select(id => Database.Find(kind, id)).Where(r => r != null));
        }

        internal ActRecord NewRecord(string kind)
        {
            return new ActRecord(kind, Guid.NewGuid());
        }
        #endregion
    }
}
