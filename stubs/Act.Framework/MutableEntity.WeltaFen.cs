// Stand-in for the Act! CRM framework (Act.Framework): the entity members that the WeltaFen Act!
// parts (Quaberia.WeltaFen.Act2016, Quaberia.WeltaFen.Act2015, Quaberia.WeltaFen.SageAct2009) call:
// fields read and written by real or display name, dropping unsaved changes (Cancel), and entity
// lists as the shared DataList.
using System;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Shared.Collections;

namespace Act.Framework
{
    public partial class EntityList<T> : DataList
    {
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract partial class MutableEntity
    {
        public EntityFields Fields { get { return new EntityFields(this); } }

        /// <summary>Drops the changes not yet saved: the entity holds the stored record again (nothing, if never saved).</summary>
        public void Cancel()
        {
            ActRecord stored = Framework.Database.Find(Record.Kind, Record.Id);
            Record.Fields.Clear();
            Record.Links.Clear();
            if (stored != null)
            {
                foreach (var field in stored.Fields) Record.Fields[field.Key] = field.Value;
                foreach (var link in stored.Links) Record.Links[link.Key] = link.Value.ToList();
            }
        }
    }

    /// <summary>A field descriptor of a record kind, as the record managers hand it out.</summary>
    public partial class MutableEntityFieldDescriptor : DBFieldDescriptor
    {
        public MutableEntityFieldDescriptor(DBFieldDescriptor descriptor)
            : base(descriptor.TableName, descriptor.ColumnName, descriptor.DisplayName, descriptor.PropertyType, descriptor.IsReadOnly)
        {
            IsCustomField = descriptor.IsCustomField;
        }
    }

    /// <summary>The fields of an entity, by real name (TABLE.COLUMN) or display name; an unknown name throws.</summary>
    public partial class EntityFields
    {
        private readonly Entity _entity;

        public EntityFields(Entity entity)
        {
            _entity = entity;
        }

        public object this[string name, bool isReal]
        {
            get { return Descriptor(_entity.Record.Kind, _entity.Framework, name, isReal).GetValue(_entity); }
            set { Descriptor(_entity.Record.Kind, _entity.Framework, name, isReal).SetValue(_entity, value); }
        }

        public object this[string realName]
        {
            get { return this[realName, true]; }
            set { this[realName, true] = value; }
        }

        /// <summary>The number of user fields (the custom fields of the entity's kind).</summary>
        public int Length
        {
            get { return UserFields(_entity.Record.Kind, _entity.Framework).Length; }
        }

        /// <summary>The value of a user field by its position (empty text when it holds none).</summary>
        public object this[int index]
        {
            get { return UserFields(_entity.Record.Kind, _entity.Framework)[index].GetValue(_entity) ?? string.Empty; }
            set { UserFields(_entity.Record.Kind, _entity.Framework)[index].SetValue(_entity, value); }
        }

        internal static DBFieldDescriptor[] UserFields(string kind, ActFramework framework)
        {
            return ActSchema.Descriptors(kind, framework.Database).Where(d => d.IsCustomField).ToArray();
        }

        internal static DBFieldDescriptor Descriptor(string kind, ActFramework framework, string name, bool isReal)
        {
            DBFieldDescriptor descriptor = ActSchema.Descriptors(kind, framework.Database).FirstOrDefault(d => string.Equals(isReal ? d.Name : d.DisplayName, name, StringComparison.OrdinalIgnoreCase));
            if (descriptor == null)
                throw new ArgumentException($"The field {name} does not exist in {ActSchema.TableOf(kind)}.");
            return descriptor;
        }
    }
}
