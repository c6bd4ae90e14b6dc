namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;
    using Quaberia.Core.Objects;

    /// <summary>
    /// The record-tracking store used for change detection; records are scoped by profile and
    /// optionally by collection.
    /// </summary>
    public interface ITruth : ITruthConnection
    {
        /// <summary>
        /// Low-level check that can replace the passed record with the stored one; with onlyOnce
        /// set, a changed record is disabled and a new one inserted.
        /// </summary>
        bool HasChanged(ref TruthRecord truthObject, string id, string internalId, string externalId, string typeName, string compositeKey, bool onlyOnce, string workflowId = null);

        /// <summary>
        /// Determines whether the hash for an object, identified by internal id, has changed. If the record does not yet exist a new record is inserted.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool HasChanged(object obj, string internalId, string profile = null);

        /// <summary>
        /// Determines whether the hash for an object, identified by internal id, has changed. If the record does not yet exist a new record is inserted.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="onlyOnce">If true, when the record is found to have changed it is 'disabled' in database and a new record inserted to reflect the new state of the data</param>
        /// <param name="profile"The profile></param>
        /// <returns>True if the object has changed</returns>
        bool HasChanged(object obj, string internalId, bool onlyOnce, string profile = null);

        /// <summary>
        /// Determines whether the hash for an object, identified by internal id, has changed. If the record does not yet exist a new record is inserted.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool HasChanged(object obj, string internalId, string collection, string profile = null);

        /// <summary>
        /// Determines whether the hash for an object, identified by internal id, has changed. If the record does not yet exist a new record is inserted.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="onlyOnce">If true, when the record is found to have changed it is 'disabled' in database and a new record inserted to reflect the new state of the data</param>
        /// <param name="profile"The profile></param>
        /// <returns>True if the object has changed</returns>
        bool HasChanged(object obj, string internalId, string collection, bool onlyOnce, string profile = null);

        /// <summary>
        /// Gets the hash for an object
        /// </summary>
        /// <param name="obj">The object</param>
        /// <returns>A hash of the object</returns>
        int GetObjectHash(object obj);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithInternalId(object obj, string internalId, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithInternalId(object obj, string internalId, string collection, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithInternalId(string type, string internalId, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithInternalId(string type, string internalId, string collection, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique internal id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithExternalId(object obj, string externalId, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithExternalId(object obj, string externalId, string collection, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithExternalId(string type, string externalId, string profile = null);

        /// <summary>
        /// Determines whether the record exists.
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        bool RecordExistsWithExternalId(string type, string externalId, string collection, string profile = null);

        /// <summary>
        /// Deletes the truth record with the supplied external id
        /// </summary>
        /// <param name="obj">The object object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        void DeleteWithExternalId(object obj, string externalId, string profile = null);

        /// <summary>
        /// Deletes the truth record with the supplied internal id
        /// </summary>
        /// <param name="obj">The object object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        void DeleteWithInternalId(object obj, string internalId, string profile = null);

        /// <summary>
        /// Removes the truth record with the specified primary key
        /// </summary>
        /// <param name="id">The primary key</param>
        void DeleteWithId(int id);

        /// <summary>
        /// Removes the truth record with the specified internal id and external id pair
        /// </summary>
        /// <param name="InternalId">The internal id</param>
        /// <param name="externalId">The external id</param>
        /// <param name="profile"The profile></param>
        void DeleteWithInternalAndExternalId(string internalId, string externalId, string profile = null);

        /// <summary>
        /// Deletes all truth records with the specified profile
        /// </summary>
        /// <param name="profile">The profile</param>
        void DeleteWithProfile(string profile = null);

        /// <summary>
        /// Returns the internal id for the record with the specified external id
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetInternalId(object obj, string externalId, string profile = null);

        /// <summary>
        /// Same as the previous overload, limited to the given collection.
        /// </summary>
        string GetInternalId(object obj, string externalId, string collection, string profile = null);

        /// <summary>
        /// Returns the internal id for the record with the specified external id
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetInternalId(string type, string externalId, string profile = null);

        /// <summary>
        /// Returns the internal id for the record with the specified external id
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetInternalId(string type, string externalId, string collection, string profile = null);

        /// <summary>
        /// Returns the external id for the record with the specified internal id
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetExternalId(object obj, string internalId, string profile = null);

        /// <summary>
        /// Returns the external id for the record id the specified internal id
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetExternalId(object obj, string internalId, string collection, string profile = null);

        /// <summary>
        /// Returns the external id for the record with the specified internal id
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetExternalId(string type, string internalId, string profile = null);

        /// <summary>
        /// Returns the external id for the record with the specified internal id
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        string GetExternalId(string type, string internalId, string collection, string profile = null);

        /// <summary>
        /// Inserts a new truth record
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        void InsertRecord(object obj, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Inserts a new truth record
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void InsertRecord(object obj, string internalId, string externalId, string collection, string profile = null, bool shouldUpdateExisting = true);

        /// <summary>
        /// Inserts a new truth record
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void InsertRecord(string type, string internalId, string externalId, string collection, string profile = null, bool shouldUpdateExisting = true);

        /// <summary>
        /// Inserts a new truth record
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        void InsertRecord(string type, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Inserts a new truth record
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="hash">The objects composite hash</param>
        /// <param name="profile"The profile></param>
        void InsertRecord(string type, string internalId, string externalId, int hash, string collection, string profile = null, bool shouldUpdateExisting = true);

        /// <summary>
        /// Updates whether a record is in purge mode 
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="externalId">The external id</param>
        /// <param name="profile"The profile></param>
        void UpdateRecord(object obj, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Updates whether a record is in purge mode 
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="externalId">The external id</param>
        /// <param name="profile"The profile></param>
        void UpdateRecord(object obj, string externalId, string internalId, string collection, string profile = null);

        /// <summary>
        /// Updates whether a record is in purge mode 
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The external id</param>
        /// <param name="profile"The profile></param>
        void UpdateRecord(string type, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Updates whether a record is in purge mode 
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The external id</param>
        /// <param name="profile"The profile></param>
        void UpdateRecord(string type, string externalId, string internalId, int hash, string collection, string profile = null);

        /// <summary>
        /// Updates the external id in truth
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="externalId">The new external id</param>
        /// <param name="internalId">The internal id</param>
        /// <param name="profile"The profile></param>
        void UpdateExternalId(object obj, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Updates the external id in truth
        /// </summary>
        /// <param name="obj">The object</param>
        /// <param name="externalId">The new external id</param>
        /// <param name="internalId">The internal id</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpdateExternalId(object obj, string internalId, string externalId, string collection, string profile = null);

        /// <summary>
        /// Updates the external id in truth
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The new external id</param>
        /// <param name="internalId">The internal id</param>
        /// <param name="profile"The profile></param>
        void UpdateExternalId(string type, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Updates the external id in truth
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The new external id</param>
        /// <param name="internalId">The internal id</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpdateExternalId(string type, string internalId, string externalId, string collection, string profile = null);

        /// <summary>
        /// Updates the external id in truth
        /// </summary>
        /// <param name="externalId">The new external id</param>
        void UpdateExternalId(int recordId, string externalId);

        /// <summary>
        /// Sets the internal id of the record found by external id; the argument order is the
        /// reverse of UpdateExternalId.
        /// </summary>
        void UpdateInternalId(object obj, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Same as the previous overload, limited to the collection.
        /// </summary>
        void UpdateInternalId(object obj, string externalId, string internalId, string collection, string profile = null);

        /// <summary>
        /// Same as the object overload, with the type given by name.
        /// </summary>
        void UpdateInternalId(string type, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Type-name form, limited to the collection.
        /// </summary>
        void UpdateInternalId(string type, string externalId, string internalId, string collection, string profile = null);

        /// <summary>
        /// Sets the internal id of the record with this primary key.
        /// </summary>
        void UpdateInternalId(int recordId, string internalId);

        /// <summary>
        /// Selects all the records for the specified type
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        List<TruthRecord> SelectAll(string type, string profile = null);

        /// <summary>
        /// Selects all the records for the specified type
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns></returns>
        List<TruthRecord> SelectAll(string type, string collection, string profile = null);

        /// <summary>
        /// Permanently deletes a record with by <paramref name="internalId"/>.
        /// </summary>
        /// <param name="internalId">The internal id</param>
        /// <param name="profile"The profile></param>
        void RemoveObject(string internalId, string profile = null);

        /// <summary>
        /// Marks records of a specified type to be 'flagged' as removed from the source application. This may require further processing by a task to accomplish.
        /// </summary>
        /// <param name="type">The type of object to be marked for purge</param>
        /// <param name="profile"The profile></param>
        void MarkAsPurge(string type, string profile = null);

        /// <summary>
        /// Marks records of a specified type to be 'flagged' as removed from the source application. This may require further processing by a task to accomplish.
        /// </summary>
        /// <param name="type">The type of object to be marked for purge</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void MarkAsPurge(string type, string collection, string profile = null);

        /// <summary>
        /// Marks an individual records purge date
        /// </summary>
        /// <param name="type">The type of object</param>
        /// <param name="internalId">The identifier of the object</param>
        /// <param name="profile"The profile></param>
        void UpdatePurge(string type, string internalId, string profile = null);

        /// <summary>
        /// Marks an individual records purge date
        /// </summary>
        /// <param name="type">The type of object</param>
        /// <param name="internalId">The identifier of the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpdatePurge(string type, string internalId, string collection, string profile = null);

        /// <summary>
        /// Returns all the purged records for a specified type
        /// </summary>
        /// <param name="type">The type of record to be returned, e.g. Order, Customer, Subscription</param>
        /// <param name="profile"The profile></param>
        /// <returns>List of truth records</returns>
        List<TruthRecord> GetPurged(string type, string profile = null);

        /// <summary>
        /// Returns all the purged records for a specified type
        /// </summary>
        /// <param name="type">The type of record to be returned, e.g. Order, Customer, Subscription</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        /// <returns>List of truth records</returns>
        List<TruthRecord> GetPurged(string type, string collection, string profile = null);

        /// <summary>
        /// Deletes all the purged records for a specified type
        /// </summary>
        /// <param name="type">The type of record to be deleted, e.g. Order, Customer, Subscription</param>
        /// <param name="profile"The profile></param>
        void DeletePurged(string type, string profile = null);

        /// <summary>
        /// Deletes all the purged records for a specified type
        /// </summary>
        /// <param name="type">The type of record to be deleted, e.g. Order, Customer, Subscription</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void DeletePurged(string type, string collection, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by internal id, being updated
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        void UpsertWithInternalId(object obj, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by internal id, being updated
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpsertWithInternalId(object obj, string internalId, string externalId, string collection, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by internal id, being updated
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="profile"The profile></param>
        void UpsertWithInternalId(string type, string internalId, string externalId, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by internal id, being updated
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpsertWithInternalId(string type, string internalId, string externalId, string collection, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by external id, being updated
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="profile"The profile></param>
        void UpsertWithExternalId(object obj, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by external id, being updated
        /// </summary>
        /// <param name="obj">The object to be identified</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpsertWithExternalId(object obj, string externalId, string internalId, string collection, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by external id, being updated
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="profile"The profile></param>
        void UpsertWithExternalId(string type, string externalId, string internalId, string profile = null);

        /// <summary>
        /// Inserts or updates a record based on the object, identified by external id, being updated
        /// </summary>
        /// <param name="type">The object type</param>
        /// <param name="externalId">The unique external id for the object</param>
        /// <param name="internalId">The unique internal id for the object</param>
        /// <param name="collection">The collection</param>
        /// <param name="profile"The profile></param>
        void UpsertWithExternalId(string type, string externalId, string internalId, string collection, string profile = null);

        /// <summary>
        /// Prepares a truth record from a list of fields
        /// </summary>
        /// <param name="updateFields">The truth fields</param>
        /// <returns>The truth record</returns>
        TruthRecord PrepareTruthRecord(List<TruthNameValue> UpdateFields);

        /// <summary>
        /// Default profile, used when a method is called without a profile argument.
        /// </summary>
        string Profile { get; set; }
    }
}
