// Stands in for the Sage 50 US SDK's entity model (Sage.Peachtree.API): records with a Guid key, the
// references between them, the factories that create, load and list them, and the lists a filter loads.
// Saving checks a record as the accounts program does (Validate) and writes it to the company's store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Exceptions;

namespace Sage.Peachtree.API
{
    public interface ISaveableEntity
    {
        bool Validate();
        void Save();
    }

    /// <summary>A reference to a record: its kind and Guid.</summary>
    public abstract class EntityReference
    {
        public Guid Guid { get; internal set; }

        public bool IsEmpty { get { return Guid == Guid.Empty; } }

        internal abstract Type EntityType { get; }

        public static EntityReference<T> Create<T>(Guid guid)
        {
            return new EntityReference<T> { Guid = guid };
        }

        internal static EntityReference Create(Type type, Guid guid)
        {
            var reference = (EntityReference)Activator.CreateInstance(typeof(EntityReference<>).MakeGenericType(type), true);
            reference.Guid = guid;
            return reference;
        }

        public override bool Equals(object obj)
        {
            var other = obj as EntityReference;
            return other != null && other.Guid == Guid && (other.EntityType.IsAssignableFrom(EntityType) || EntityType.IsAssignableFrom(other.EntityType));
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }

        public override string ToString()
        {
            return Guid.ToString();
        }
    }

    public class EntityReference<T> : EntityReference
    {
        /// <summary>The record the reference names, from the company.</summary>
        public T Load(Company company)
        {
            return (T)(object)company.Factories.Load(EntityType, Guid);
        }

        internal override Type EntityType { get { return typeof(T); } }
    }

    /// <summary>A record of the company.</summary>
    public abstract class Entity : ISaveableEntity
    {
        private EntityReference _key;

        /// <summary>A record's references start empty, never null.</summary>
        protected Entity()
        {
            foreach (var property in GetType().GetProperties())
            {
                var type = property.PropertyType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EntityReference<>) && property.GetSetMethod(true) != null && property.GetValue(this) == null)
                {
                    property.SetValue(this, EntityReference.Create(type.GetGenericArguments()[0], Guid.Empty));
                }
            }
        }

        [NotStored]
        internal Company Company { get; private set; }

        public EntityReference Key
        {
            get { return _key; }
            internal set { _key = value; }
        }

        public DateTime LastSavedAt { get; internal set; }

        /// <summary>The number the company's database gives the record when it is first saved.</summary>
        public int RecordNumber { get; internal set; }

        [NotStored]
        public bool IsNew { get; internal set; }

        /// <summary>The kind a key to the record names (items: InventoryItem, whatever their class).</summary>
        internal virtual Type KeyType { get { return GetType(); } }

        /// <summary>The table of the store that holds records of this kind.</summary>
        internal abstract string Table { get; }

        /// <summary>The ID the record is listed by (its ID, reference or number).</summary>
        internal virtual string StoredId { get { return null; } }

        internal virtual void Attach(Company company)
        {
            Company = company;
        }

        internal void CreateIn(Company company)
        {
            Attach(company);
            IsNew = true;
            _key = EntityReference.Create(KeyType, Guid.NewGuid());
            Initialize();
        }

        /// <summary>Sets the defaults of a new record.</summary>
        internal virtual void Initialize()
        {
        }

        /// <summary>The problems that keep the record from being saved.</summary>
        internal virtual void Check(List<ValidationProblem> problems)
        {
        }

        public bool Validate()
        {
            var problems = new List<ValidationProblem>();
            Check(problems);
            if (problems.Any(p => p.Severity == ValidationProblemSeverity.Error))
            {
                throw new ValidationException(problems);
            }
            return true;
        }

        public virtual void Save()
        {
            Validate();
            BeforeSave();
            LastSavedAt = DateTime.Now;
            Company.OpenStore().Save(Table, this);
            IsNew = false;
        }

        /// <summary>Work the program does as a record is saved (numbers, balances).</summary>
        internal virtual void BeforeSave()
        {
        }

        public virtual void Delete()
        {
            Company.OpenStore().Delete(Table, this);
        }

        internal static void Required(List<ValidationProblem> problems, string property, string value, int maxLength = 0)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                problems.Add(new ValidationProblem(property, property + " is required."));
            }
            else
            {
                Length(problems, property, value, maxLength);
            }
        }

        internal static void Length(List<ValidationProblem> problems, string property, string value, int maxLength)
        {
            if (maxLength > 0 && value != null && value.Length > maxLength)
            {
                problems.Add(new ValidationProblem(property, "The string entered is too long. It must not be longer than " + maxLength + " characters."));
            }
        }

        /// <summary>Checks that a reference names a record of the company.</summary>
        internal void Exists<T>(List<ValidationProblem> problems, string property, EntityReference reference, bool required) where T : Entity
        {
            if (reference == null || reference.IsEmpty)
            {
                if (required) problems.Add(new ValidationProblem(property, property + " is required."));
                return;
            }
            var record = Company.Factories.Of<T>().Find(reference.Guid);
            if (record == null)
            {
                problems.Add(new ValidationProblem(property, "The " + typeof(T).Name + " record " + reference.Guid + " does not exist."));
            }
        }
    }

}

namespace Sage.Peachtree.API.Collections.Generic
{
    /// <summary>The filters, sort and count that a list loads with.</summary>
    public class LoadModifiers
    {
        public FilterExpression Filters { get; set; }

        public static LoadModifiers Create()
        {
            return new LoadModifiers();
        }
    }
    /// <summary>A list of records that Load fills from the company's store.</summary>
    public class EntityList<T> : IEnumerable<T> where T : Entity
    {
        private readonly List<T> _items = new List<T>();
        private readonly Factories.EntityFactoryBase<T> _factory;

        internal EntityList(Factories.EntityFactoryBase<T> factory)
        {
            _factory = factory;
        }

        public int Count { get { return _items.Count; } }

        public T this[int index] { get { return _items[index]; } }

        public void Clear()
        {
            _items.Clear();
        }

        public void Load()
        {
            Load(null);
        }

        public void Load(LoadModifiers modifiers)
        {
            _items.Clear();
            var filter = modifiers == null ? null : modifiers.Filters;
            _items.AddRange(_factory.All().Where(e => filter == null || filter.Matches(e)));
        }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}

namespace Sage.Peachtree.API.Factories
{
    /// <summary>Creates, loads and lists the records of one kind.</summary>
    public abstract class EntityFactoryBase<T> where T : Entity
    {
        internal Company Company { get; private set; }

        internal EntityFactoryBase(Company company)
        {
            Company = company;
        }

        internal virtual IEnumerable<T> All()
        {
            return Company.OpenStore().All(Table, Company).OfType<T>();
        }

        private string Table
        {
            get { return ((Entity)Activator.CreateInstance(Concrete, true)).Table; }
        }

        /// <summary>The class a new record of this factory is.</summary>
        internal virtual Type Concrete { get { return typeof(T); } }

        internal virtual T Find(Guid guid)
        {
            return Company.OpenStore().Load(Table, guid, Company) as T;
        }

        public T Load(EntityReference<T> reference)
        {
            return Load((EntityReference)reference);
        }

        public T Load(EntityReference reference)
        {
            if (reference == null || reference.IsEmpty)
            {
                throw new ArgumentNullException("reference");
            }
            var record = Find(reference.Guid);
            if (record == null)
            {
                throw new RecordNotFoundException("The " + typeof(T).Name + " record " + reference.Guid + " was not found.");
            }
            return record;
        }

        public EntityList<T> List()
        {
            return new EntityList<T>(this);
        }

        internal T New(Type type)
        {
            var record = (T)Activator.CreateInstance(type, true);
            record.CreateIn(Company);
            return record;
        }

        public T Create()
        {
            return New(Concrete);
        }
    }

    /// <summary>A factory whose records are of several classes (items, for instance).</summary>
    public abstract class EntityFactory<T> : EntityFactoryBase<T> where T : Entity
    {
        internal EntityFactory(Company company) : base(company)
        {
        }
    }
}
