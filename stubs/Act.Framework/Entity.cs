// Stand-in for the Act! CRM framework (Act.Framework): the entity base of every record kind. An
// entity works on its own copy of a stored record; Update() writes the copy back to the database
// (stamping the edit date), so what a caller changes is kept only once it updates.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.ComponentModel;

namespace Act.Framework.ComponentModel
{
    /// <summary>A record that can be exchanged (contacts, companies, groups, opportunities, activities, notes, histories).</summary>
    public partial interface ISupportDataExchangeEntity
    {
        Guid ID { get; }
    }

    public enum AggregationType
    {
        None,
        OwnRecords,
        All
    }
}

namespace Act.Framework.Entities
{
    public abstract partial class Entity
    {
        /// <summary>The record as it was read (or last stored), to tell what this entity changed.</summary>
        private ActRecord _read;

        protected Entity(ActFramework framework, ActRecord record)
        {
            Framework = framework;
            Record = record;
            _read = record.Clone();
        }

        public ActFramework Framework { get; private set; }
        public ActRecord Record { get; private set; }
        protected ActDatabase Database { get { return Framework.Database; } }

        public Guid ID { get { return Record.Id; } }
        public bool IsNew { get { return Database.Find(Record.Kind, Record.Id) == null; } }
        public DateTime EditDate { get { return (DateTime?)Record[Table + ".EDITDATE"] ?? DateTime.MinValue; } }
        public DateTime LastModified { get { return EditDate; } }
        public DateTime Created { get { return (DateTime?)Record[Table + ".CREATEDATE"] ?? DateTime.MinValue; } }
        protected string Table { get { return ActSchema.TableOf(Record.Kind); } }

        public RecordType GetRecordType()
        {
            return (RecordType)Enum.Parse(typeof(RecordType), Record.Kind, true);
        }

        /// <summary>Reads a built-in field by column name.</summary>
        protected T Get<T>(string column)
        {
            object value = Record[Table + "." + column];
            return value == null ? default(T) : (T)ActSchema.ConvertTo(value, typeof(T));
        }

        protected void Set(string column, object value)
        {
            Record[Table + "." + column] = value;
        }

        /// <summary>The kinds whose records Act! refuses to store without a name.</summary>
        private static readonly string[] _named = { "company", "group", "opportunity", "product" };

        /// <summary>Writes the entity to the database.</summary>
        public virtual void Update()
        {
            if (_named.Contains(Record.Kind) && string.IsNullOrWhiteSpace(Record[Table + ".NAME"] as string))
                throw new InvalidOperationException($"A {Record.Kind} must have a name.");

            // Only what this entity changed is written over the stored record, so changes made
            // meanwhile through another entity of the same record are kept.
            ActRecord stored = Database.Find(Record.Kind, Record.Id);
            if (stored != null)
            {
                foreach (string field in Record.Fields.Keys.Union(_read.Fields.Keys).ToList())
                    if (Equals(Record[field], _read[field])) Record[field] = stored[field];
                foreach (string link in Record.Links.Keys.Union(_read.Links.Keys).Union(stored.Links.Keys).ToList())
                    if (Record.GetLinks(link).SequenceEqual(_read.GetLinks(link))) Record.Links[link] = new List<Guid>(stored.GetLinks(link));
            }

            DateTime now = DateTime.Now;
            if (Record[Table + ".CREATEDATE"] == null) Record[Table + ".CREATEDATE"] = now;
            Record[Table + ".EDITDATE"] = now;
            Database.Put(Record);
            _read = Record.Clone();
        }

        #region Links
        /// <summary>The records of a kind whose ids this record holds under a link name.</summary>
        protected TList Own<TList, T>(string linkName, string kind) where TList : List<T>, new() where T : Entity
        {
            return Framework.ListOf<TList, T>(Record.GetLinks(linkName).Select(id => Database.Find(kind, id)).Where(r => r != null));
        }

        protected void SetOwn(string linkName, IEnumerable<Entity> entities)
        {
            List<Guid> ids = Record.GetLinks(linkName);
            ids.Clear();
            if (entities != null) ids.AddRange(entities.Select(e => e.ID).Distinct());
        }

        /// <summary>The records of a kind that hold this record's id under a link name.</summary>
        protected TList Holders<TList, T>(string kind, string linkName) where TList : List<T>, new() where T : Entity
        {
            return Framework.ListOf<TList, T>(Database.Records(kind).Where(r => r.Links.ContainsKey(linkName) && r.Links[linkName].Contains(ID)));
        }

        /// <summary>Makes exactly the given records (of a kind) hold this record's id under a link name, saving them.</summary>
        protected void SetHolders(string kind, string linkName, IEnumerable<Guid> holderIds, bool removeOthers)
        {
            HashSet<Guid> wanted = new HashSet<Guid>(holderIds ?? new Guid[0]);
            foreach (ActRecord stored in Database.Records(kind).ToList())
            {
                List<Guid> ids = stored.Links.ContainsKey(linkName) ? stored.Links[linkName] : null;
                bool holds = ids != null && ids.Contains(ID);
                if (wanted.Contains(stored.Id) && !holds)
                {
                    ActRecord copy = stored.Clone();
                    copy.GetLinks(linkName).Add(ID);
                    Database.Put(copy);
                }
                else if (removeOthers && !wanted.Contains(stored.Id) && holds)
                {
                    ActRecord copy = stored.Clone();
                    copy.GetLinks(linkName).Remove(ID);
                    Database.Put(copy);
                }
            }
        }
        #endregion
    }
}

namespace Act.Framework.MutableEntities
{
    /// <summary>An entity that callers create, change and delete.</summary>
    public abstract partial class MutableEntity : Act.Framework.Entities.Entity
    {
        protected MutableEntity(ActFramework framework, ActRecord record) : base(framework, record) { }
    }
}
