using System.Collections.Generic;

namespace Lorletor.DomainDrivenDesign
{
    /// <summary>
    /// Defines the lock mode to use upon loading an entity.
    /// </summary>
    public enum LockMode
    {
        /// <summary>
        /// Does not attempt to acquire a lock.
        /// </summary>
        None,
        /// <summary>
        /// Attempts to acquire a read lock.
        /// </summary>
        Read,
        /// <summary>
        /// Attempts to acquire an update lock.
        /// </summary>
        Upgrade,
        /// <summary>
        /// After attempting to load the object, attempts an update. If it fails, does not wait.
        /// </summary>
        UpgradeNoWait,
        /// <summary>
        /// Attempts to acquire a write lock.
        /// </summary>
        Write
    }

    /// <summary>
    /// Provides a generic repository interface for standard persistence operations. These are CRUD operations, save query methods, which
    /// are defined elsewhere in association with specific queries.
    /// </summary>
    public interface IRepository<T, IdType>
    {
        /// <summary>
        /// Attempts to load the entity of type T with the specified id. If it does not exist in the data store,
        /// null is returned.
        /// </summary>
        T Get(IdType id);

        /// <summary>
        /// Same as Get but asks for the given LockMode; whether a lock is really taken is up to the
        /// implementation.
        /// </summary>
        T Get(IdType id, LockMode lockMode);

        /// <summary>
        /// Forces the specified entity to be loaded from the data store. Almost always, you should use Get instead.
        /// Use Load only when you are certain the entity needs to be loaded from the data store. This has minor advantages 
        /// over Get in certain specific cases: eg. you can establish connections between entities without the entity being loaded;
        /// local cache maintenance; avoiding concurrency issues.
        /// </summary>
        T Load(IdType id);

        /// <summary>
        /// Same as Load, also requesting the given LockMode.
        /// </summary>
        T Load(IdType id, LockMode lockMode);

        /// <summary>
        /// Loads all entities of type T. In general don't call this first thing on a set of entities
        /// with a large amount of data (as it could lead to OutOfMemoryExceptions). Consider using a Where statement 
        /// instead.
        /// </summary>
        IList<T> LoadAll();

        /// <summary>
        /// Saves the specified entity to the data store.
        /// </summary>
        /// <param name="entity">The entity to save. Must not be null.</param>
        /// <returns>The entity that was saved. Generally this is the same object passed to the Save function</returns>
        T Save(T entity);

        /// <summary>
        /// Saves the specified entity to the data store, possibly performing a conflict detection. In certain well-defined cases, such as when
        /// interfacing with a mapping technology such as NHibernate or LINQ to SQL, may not actually save the entity until a later date when
        /// CommitChanges is called.
        /// </summary>
        /// <param name="entity">The entity to save. Must not be null.</param>
        /// <returns>The entity that was saved. Generally this is the same object passed to the Save function</returns>
        T Update(T entity);

        /// <summary>
        /// Saves the specified entity to the data store but only if an entity with the same identifier does not
        /// exist or has not been loaded. Otherwise the entity is simply replaced in the data store.
        /// </summary>
        /// <param name="entity">The entity to save. Must not be null.</param>
        /// <returns>The entity that was saved. Generally this is the same object passed to the Save function</returns>
        T SaveOrUpdate(T entity);

        /// <summary>
        /// Deletes the specified entity from the data store.
        /// </summary>
        /// <param name="entity">The entity to delete. Must not be null.</param>
        void Delete(T entity);

        /// <summary>
        /// Removes the entity from the cache that keeps track of what entities
        /// have already been loaded to make sure two objects aren't created for the same
        /// id, etc.
        /// </summary>
        void Evict(T entity);

        /// <summary>
        /// Writes pending changes that Save, Update, SaveOrUpdate or Delete may have put off. Until
        /// it is called, an implementation that defers writes may not have stored anything.
        /// </summary>
        void CommitChanges();
    }
}
