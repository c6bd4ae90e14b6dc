// Stand-in for the Act! CRM framework (Act.Framework): the shared work of the record managers
// (create, delete, list, list by id, field descriptors) and of the entity lists.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Shared.Collections;

namespace Act.Framework
{
    internal partial interface ISortableList
    {
        void SortBy(SortCriteria[] sortCriteria);
    }

    /// <summary>A list of entities of one kind.</summary>
    public partial class EntityList<T> : List<T>, ISortableList where T : Entity
    {
        /// <summary>Sorts by the sort criteria's fields (real names), in order; no criteria keeps the order.</summary>
        void ISortableList.SortBy(SortCriteria[] sortCriteria)
        {
            if (sortCriteria == null || sortCriteria.Length == 0) return;

            IOrderedEnumerable<T> ordered = null;
            foreach (SortCriteria sort in sortCriteria)
            {
                Func<T, object> key = e => e.Record[sort.FieldName];
                bool descending = sort.Direction == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (descending ? this.OrderByDescending(key, Comparer<object>.Default) : this.OrderBy(key, Comparer<object>.Default))
                    : (descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
            }
            List<T> items = ordered.ToList();
            Clear();
            AddRange(items);
        }
    }

    internal static partial class EntityListExtensions
    {
        internal static TList Sorted<TList>(this TList list, SortCriteria[] sortCriteria) where TList : ISortableList
        {
            list.SortBy(sortCriteria);
            return list;
        }
    }

    /// <summary>The manager of one record kind.</summary>
    public abstract partial class EntityManager<T, TList> : Act.Framework.Entities.EntityManager where T : Entity where TList : EntityList<T>, new()
    {
        protected EntityManager(ActFramework framework, string kind)
        {
            Framework = framework;
            Kind = kind;
        }

        protected ActFramework Framework { get; private set; }
        protected string Kind { get; private set; }

        public override DBFieldDescriptor[] GetFieldDescriptors()
        {
            return ActSchema.Descriptors(Kind, Framework.Database);
        }

        /// <summary>A new, unsaved entity of the kind; it is stored on its Update().</summary>
        protected T Create()
        {
            return (T)Framework.Wrap(Framework.NewRecord(Kind));
        }

        protected void Delete(T entity)
        {
            Framework.Database.Remove(Kind, entity.ID);
        }

        protected TList GetAll(SortCriteria[] sortCriteria)
        {
            return Framework.ListOf<TList, T>(Kind, null).Sorted(sortCriteria);
        }

        protected TList GetByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return Framework.ListOf<TList, T>(Kind, ids ?? new Guid[0]).Sorted(sortCriteria);
        }

        protected TList ListOf(IEnumerable<ActRecord> records)
        {
            return Framework.ListOf<TList, T>(records);
        }
    }
}

namespace Act.Framework.Entities
{
    /// <summary>A record manager, whatever its kind.</summary>
    public abstract partial class EntityManager
    {
        public abstract DBFieldDescriptor[] GetFieldDescriptors();
    }
}
