/*
 * Keeps truth records that link an object's internal id to its external id within a type,
 * collection and profile, together with a content hash and a purge flag. Every operation goes
 * through the injected ITruthConnection. On top of it the class adds lookup-then-write logic, such
 * as change detection by hash, insert-or-update and upsert, and it fills in its own Profile
 * whenever a profile argument is null. The many overloads narrow down to one full-signature method
 * per operation: where an object is given, its runtime full type name becomes the type key, and
 * where no collection is given, mostly the empty string is used. The class also implements
 * ITruthConnection itself by forwarding each call with the same Profile fallback.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Objects {
    public class Truth : ITruth, ITruthConnection {
        #region Constants

        /// <summary>
        /// Values written to and filtered on a record's Purge field. MarkAsPurge sets Purged,
        /// UpdatePurge sets NotPurged, and GetPurged and DeletePurged select Purged records.
        /// </summary>
        public const short Purged = 1;
        public const short NotPurged = 0;

        #endregion

        #region Private Properties

        /// <summary>
        /// Produces the content hash that is stored on records and compared by HasChanged.
        /// </summary>
        private ObjectHasher _objectHasher;
        /// <summary>
        /// Backing store for every read and write; the constructor stores it exactly as given.
        /// </summary>
        private ITruthConnection _truthConnection;

        #endregion

        #region Public Properties

        /// <summary>
        /// Default profile used by every method whose profile or workflowId argument is null.
        /// </summary>
        public string Profile { get; set; }

        #endregion

        #region Constructor

        public Truth(ITruthConnection truthConnection)
        {
            _objectHasher = new ObjectHasher();
            _truthConnection = truthConnection;
        }

        #endregion

        #region Has Changed

        /// <summary>
        /// Returns whether the record needs exporting, and brings the stored hash up to date. The
        /// hash comes from ObjectInstance when that is set, otherwise from the record's own Hash,
        /// or 0 if that is null. Example: stored hash 42 and new hash 42 gives false. New hash 7
        /// updates the stored hash to 7 and gives true, or false when onlyOnce is set. No stored
        /// record means truthObject is inserted and the result is true.
        /// </summary>
        public bool HasChanged(ref TruthRecord truthObject, string id, string internalId, string externalId, string typeName, string compositeKey, bool onlyOnce, string workflowId = null) {
            var result = false;
            var hash = truthObject.ObjectInstance != null ? _objectHasher.GetHashCode(truthObject.ObjectInstance) : truthObject.Hash.GetValueOrDefault();

            // Looks up the stored record using all five filters, scoped to workflowId or, when
            // that is null, to Profile.
            var truthRecord = _truthConnection.GetTruthRecord(id, internalId, externalId, typeName, compositeKey, null, workflowId ?? Profile);

            // A stored record without a hash is treated as changed, so its first comparison always
            // writes a hash.
            if (truthRecord != null && ((truthRecord.Hash.HasValue && hash != truthRecord.Hash.Value) || !truthRecord.Hash.HasValue)) {
                truthRecord.Hash = hash;
                // Saves by the stored record's id with the new hash; the other fields are written
                // back as they were read.
                _truthConnection.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null);
                // With onlyOnce set, a changed record is saved but reported as unchanged, so only
                // newly inserted records return true.
                result = !onlyOnce;
            }
            else if (truthRecord == null) {
                truthObject.Hash = hash;
                // truthObject is passed by ref, so whatever InsertTruth writes back reaches the
                // caller's variable.
                _truthConnection.InsertTruth(ref truthObject);
                result = true;
            }
            else if (RunTime.CanLog) {
                // If building or logging the message with truthObject throws, the catch logs again
                // with a message built only from the type and ids.
                try {
                    RunTime.ActiveWorkflow.Log.Debug($"Skipped record : {truthObject} - Not modified since last exported.", LogLevelEnum.Task);
                }
                catch {
                    RunTime.ActiveWorkflow.Log.Debug($"Skipped record : Type: {typeName}, Internal Id: {internalId}, External Id: {externalId} - Not modified since last exported.", LogLevelEnum.Task);
                }
            }

            truthRecord = null;

            return result;
        }

        public bool HasChanged(object obj, string internalId, string profile = null) {
            return HasChanged(obj, internalId, string.Empty, false, profile ?? Profile);
        }

        public bool HasChanged(object obj, string internalId, bool onlyOnce, string profile = null) {
            return HasChanged(obj, internalId, string.Empty, onlyOnce, profile ?? Profile);
        }

        public bool HasChanged(object obj, string internalId, string collection, string profile = null) {
            return HasChanged(obj, internalId, collection, false, profile ?? Profile);
        }

        /// <summary>
        /// Wraps the object in a new TruthRecord carrying the profile, internalId and collection.
        /// It then runs the full HasChanged with the collection as the composite key and with no id
        /// or external id. The three shorter overloads reach this one with an empty collection, and
        /// with onlyOnce false unless they are given it.
        /// </summary>
        public bool HasChanged(object obj, string internalId, string collection, bool onlyOnce, string profile = null) {
            var truthRecord = new TruthRecord {
                                               Profile = profile ?? Profile,
                                               ObjectInstance = obj,
                                               InternalId = internalId,
                                               Collection = collection
                                              };
            var result = HasChanged(ref truthRecord, null, truthRecord.InternalId, null, truthRecord.Type, truthRecord.Collection, onlyOnce, truthRecord.Profile);
            truthRecord = null;
            return result;
        }

        /// <summary>
        /// Returns 0 for null without calling the hasher; otherwise returns the same hash that
        /// HasChanged and InsertRecord compute.
        /// </summary>
        public int GetObjectHash(object obj) { return obj == null ? 0 : _objectHasher.GetHashCode(obj); }

        #endregion

        #region Does Record Exist

        public bool RecordExistsWithInternalId(object obj, string internalId, string profile = null) { return RecordExistsWithInternalId(obj, internalId, string.Empty, profile ?? Profile); }

        public bool RecordExistsWithInternalId(object obj, string internalId, string collection, string profile = null) {
            return RecordExistsWithInternalId(obj.GetType().FullName, internalId, collection, profile ?? Profile);
        }

        public bool RecordExistsWithInternalId(string type, string internalId, string profile = null) {
            return RecordExistsWithInternalId(type, internalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Existence checks match on internalId, type, collection and profile. Overloads taking an
        /// object use its runtime type's full name as the type, and overloads without a collection
        /// pass the empty string.
        /// </summary>
        public bool RecordExistsWithInternalId(string type, string internalId, string collection, string profile = null) {
            return _truthConnection.GetTruthRecord(null, internalId, null, type, collection, null, profile ?? Profile) != null;
        }

        public bool RecordExistsWithExternalId(object obj, string externalId, string profile = null) { return RecordExistsWithExternalId(obj, externalId, string.Empty, profile ?? Profile); }

        public bool RecordExistsWithExternalId(object obj, string externalId, string collection, string profile = null) {
            return RecordExistsWithExternalId(obj.GetType().FullName, externalId, collection, profile ?? Profile);
        }

        public bool RecordExistsWithExternalId(string type, string externalId, string profile = null) {
            return RecordExistsWithExternalId(type, externalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Same as the internal-id check, but matching on externalId.
        /// </summary>
        public bool RecordExistsWithExternalId(string type, string externalId, string collection, string profile = null) {
            return _truthConnection.GetTruthRecord(null, null, externalId, type, collection, null, profile ?? Profile) != null;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes by external id and the object's runtime type name, always with an empty
        /// collection.
        /// </summary>
        public void DeleteWithExternalId(object obj, string externalId, string profile = null) {
            _truthConnection.DeleteTruthRecord(null, null, externalId, obj.GetType().FullName, string.Empty, null, profile ?? Profile);
        }

        /// <summary>
        /// Deletes by internal id and runtime type name, with an empty collection.
        /// </summary>
        public void DeleteWithInternalId(object obj, string internalId, string profile = null) {
            _truthConnection.DeleteTruthRecord(null, internalId, null, obj.GetType().FullName, string.Empty, null, profile ?? Profile);
        }

        /// <summary>
        /// Deletes by record id only and passes no profile argument, so Profile is not applied.
        /// </summary>
        public void DeleteWithId(int id) { _truthConnection.DeleteTruthRecord(id.ToString(), null, null, null, null, null); }

        /// <summary>
        /// Matches on both ids, with no type or collection filter.
        /// </summary>
        public void DeleteWithInternalAndExternalId(string internalId, string externalId, string profile = null) {
            _truthConnection.DeleteTruthRecord(null, internalId, externalId, null, null, null, profile ?? Profile);
        }

        /// <summary>
        /// Passes only the profile as a filter, with every other filter null.
        /// </summary>
        public void DeleteWithProfile(string profile = null) {
            _truthConnection.DeleteTruthRecord(null, null, null, null, null, null, profile ?? Profile);
        }

        #endregion

        #region Get Internal Id

        /// <summary>
        /// These two overloads pass profile through unchanged; the four-argument overload they call
        /// applies the Profile fallback.
        /// </summary>
        public string GetInternalId(object obj, string externalId, string profile = null) { return GetInternalId(obj.GetType().FullName, externalId, string.Empty, profile); }

        public string GetInternalId(object obj, string externalId, string collection, string profile = null) {
            return GetInternalId(obj.GetType().FullName, externalId, collection, profile);
        }

        public string GetInternalId(string type, string externalId, string profile = null) {
            return GetInternalId(type, externalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Returns the empty string, never null, both when no record matches the external id and
        /// when the match has no internal id.
        /// </summary>
        public string GetInternalId(string type, string externalId, string collection, string profile = null) {
            var truthRecord = _truthConnection.GetTruthRecord(null, null, externalId, type, collection, null, profile ?? Profile);
            if (truthRecord == null) { return string.Empty; }
            else {
                return truthRecord.InternalId ?? string.Empty;
            }
        }

        #endregion

        #region Get External Id

        public string GetExternalId(object obj, string internalId, string profile = null) {
            return GetExternalId(obj, internalId, string.Empty, profile ?? Profile);
        }

        public string GetExternalId(object obj, string internalId, string collection, string profile = null) {
            return GetExternalId(obj.GetType().FullName, internalId, collection, profile ?? Profile);
        }

        public string GetExternalId(string type, string internalId, string profile = null) {
            return GetExternalId(type, internalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Mirror of GetInternalId: looks up by internal id and returns the record's external id,
        /// or the empty string when there is no record or no external id.
        /// </summary>
        public string GetExternalId(string type, string internalId, string collection, string profile = null) {
            var truthRecord = _truthConnection.GetTruthRecord(null, internalId, null, type, collection, null, profile ?? Profile);
            var result = truthRecord == null ? string.Empty : truthRecord.ExternalId ?? string.Empty;
            truthRecord = null;
            return result;
        }

        #endregion

        #region Record Insert

        public void InsertRecord(object obj, string internalId, string externalId, string profile = null) {
            InsertRecord(obj, internalId, externalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Stores the object's content hash with the record; the overloads that take a type string
        /// store a hash of 0 instead.
        /// </summary>
        public void InsertRecord(object obj, string internalId, string externalId, string collection, string profile = null, bool shouldUpdateExisting = true) {
            var hash = obj != null ? _objectHasher.GetHashCode(obj) : 0;
            InsertRecord(obj.GetType().FullName, internalId, externalId, hash, collection, profile ?? Profile, shouldUpdateExisting);
        }

        public void InsertRecord(string type, string internalId, string externalId, string profile = null) {
            InsertRecord(type, internalId, externalId, 0, string.Empty, profile ?? Profile);
        }

        public void InsertRecord(string type, string internalId, string externalId, string collection, string profile = null, bool shouldUpdateExisting = true) {
            InsertRecord(type, internalId, externalId, 0, collection, profile ?? Profile, shouldUpdateExisting);
        }

        /// <summary>
        /// Links internalId and externalId for a type, collection and profile, updating an existing
        /// record in preference to inserting one. Nothing happens when both ids are null or empty.
        /// With shouldUpdateExisting false, both lookups are skipped, so every call that gets past
        /// the blank-id check inserts a new record.
        /// </summary>
        public void InsertRecord(string type, string internalId, string externalId, int hash, string collection, string profile = null, bool shouldUpdateExisting = true) {
            if (string.IsNullOrEmpty(internalId) && string.IsNullOrEmpty(externalId)) { return; }

            TruthRecord truthRecord = null;
            // The first lookup matches on externalId. A hit has its InternalId and Hash
            // overwritten in the else branch below.
            if (shouldUpdateExisting && !string.IsNullOrEmpty(externalId)) { truthRecord = _truthConnection.GetTruthRecord(null, null, externalId, type, collection, null, profile ?? Profile); }
            if (truthRecord == null) {
                TruthRecord _truthRecord = null;
                // This second lookup runs only when internalId is given, and is filtered by type
                // and collection.
                if (shouldUpdateExisting && !string.IsNullOrEmpty(internalId)) { _truthRecord = _truthConnection.GetTruthRecord(null, internalId, null, type, collection, null, profile ?? Profile); }
                // Example: a record holds internal "A" and external "X". Calling with "A" and "Y"
                // misses on "Y" and hits on "A", so that record's ExternalId becomes "Y" and it
                // takes the new hash.
                if (_truthRecord == null) {
                    // No match by either id: insert a fresh record that carries both ids, the hash
                    // and the collection.
                    var newTruthRecord = new TruthRecord {
                                                          Profile = profile ?? Profile,
                                                          Type = type,
                                                          InternalId = internalId,
                                                          ExternalId = externalId,
                                                          Hash = hash,
                                                          Collection = collection
                                                         };

                    _truthConnection.InsertTruth(ref newTruthRecord);

                    newTruthRecord = null;
                }
                else {
                    // The record found by internal id keeps its id and internal id, and takes the
                    // new external id and hash.
                    _truthRecord.ExternalId = externalId;
                    _truthRecord.Hash = hash;

                    _truthConnection.UpdateTruthRecord(ref _truthRecord, _truthRecord.Id.ToString(), null, null, null, null, null);
                }

                _truthRecord = null;
            }
            else {
                truthRecord.InternalId = internalId;
                truthRecord.Hash = hash;

                _truthConnection.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null);
            }

            truthRecord = null;
        }

        #endregion

        #region Record Update

        public void UpdateRecord(object obj, string externalId, string internalId, string profile = null) {
            UpdateRecord(obj, externalId, internalId, string.Empty, profile ?? Profile);
        }

        public void UpdateRecord(object obj, string externalId, string internalId, string collection, string profile = null) {
            var hash = obj != null ? _objectHasher.GetHashCode(obj) : 0;

            UpdateRecord(obj.GetType().FullName, externalId, internalId, hash, collection, profile ?? Profile);
        }

        public void UpdateRecord(string type, string externalId, string internalId, string profile = null) {
            UpdateRecord(type, externalId, internalId, 0, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Changes only an existing record found by internalId and type. The lookup passes no
        /// collection filter, and the record's ExternalId, Hash and Collection are all overwritten.
        /// An empty internalId or no match makes the call do nothing.
        /// </summary>
        public void UpdateRecord(string type, string externalId, string internalId, int hash, string collection, string profile = null) {
            TruthRecord truthRecord = null;

            if (!string.IsNullOrEmpty(internalId)) { truthRecord = _truthConnection.GetTruthRecord(null, internalId, null, type, null, null, profile ?? Profile); }

            if (truthRecord != null) {
                truthRecord.ExternalId = externalId;
                truthRecord.Hash = hash;
                truthRecord.Collection = collection;

                _truthConnection.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null);
            }

            truthRecord = null;
        }

        #endregion

        #region Update External Id

        public void UpdateExternalId(object obj, string internalId, string externalId, string profile = null) {
            UpdateExternalId(obj, internalId, externalId, string.Empty, profile ?? Profile);
        }

        public void UpdateExternalId(object obj, string internalId, string externalId, string collection, string profile = null) {
            UpdateExternalId(obj.GetType().FullName, internalId, externalId, collection, profile ?? Profile);
        }

        public void UpdateExternalId(string type, string internalId, string externalId, string profile = null) {
            UpdateExternalId(type, internalId, externalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Builds a record carrying only the new ExternalId and lets UpdateTruthRecord apply it to
        /// records matching internalId, type, collection and profile, without reading them first.
        /// </summary>
        public void UpdateExternalId(string type, string internalId, string externalId, string collection, string profile = null) {
            var truthRecord = new TruthRecord { ExternalId = externalId };
            _truthConnection.UpdateTruthRecord(ref truthRecord, null, internalId, null, type, collection, null, profile ?? Profile);
            truthRecord = null;
        }

        /// <summary>
        /// Targets one record by its numeric id. No profile is passed, so Profile is not applied.
        /// </summary>
        public void UpdateExternalId(int recordId, string externalId) {
            var truthRecord = new TruthRecord { ExternalId = externalId };
            _truthConnection.UpdateTruthRecord(ref truthRecord, recordId.ToString( ), null, null, null, null, null);
            truthRecord = null;
        }

        #endregion

        #region Update Internal Id

        public void UpdateInternalId(object obj, string externalId, string internalId, string profile = null) {
            UpdateInternalId(obj.GetType().FullName, externalId, internalId, string.Empty, profile ?? Profile);
        }

        public void UpdateInternalId(object obj, string externalId, string internalId, string collection, string profile = null) {
            UpdateInternalId(obj.GetType().FullName, externalId, internalId, collection, profile ?? Profile);
        }

        public void UpdateInternalId(string type, string externalId, string internalId, string profile = null) {
            UpdateInternalId(type, externalId, internalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Counterpart of UpdateExternalId: the record carries only the new InternalId, and records
        /// are selected by externalId, type, collection and profile.
        /// </summary>
        public void UpdateInternalId(string type, string externalId, string internalId, string collection, string profile = null) {
            var truthRecord = new TruthRecord { InternalId = internalId };
            _truthConnection.UpdateTruthRecord(ref truthRecord, null, null, externalId, type, collection, null, profile ?? Profile);
            truthRecord = null;
        }

        public void UpdateInternalId(int recordId, string internalId) {
            var truthRecord = new TruthRecord { InternalId = internalId };
            _truthConnection.UpdateTruthRecord(ref truthRecord, recordId.ToString( ), null, null, null, null, null);
            truthRecord = null;
        }

        #endregion

        #region Select All

        /// <summary>
        /// Passes a null collection, unlike the other shortcut overloads in this class, which pass
        /// the empty string.
        /// </summary>
        public List<TruthRecord> SelectAll(string type, string profile = null) { return SelectAll(type, (string)null, profile ?? Profile); }

        public List<TruthRecord> SelectAll(string type, string collection, string profile = null) {
            return _truthConnection.GetTruthRecords(null, null, null, type, collection, null, profile ?? Profile);
        }

        #endregion

        #region Remove Object

        /// <summary>
        /// Deletes by internal id and profile alone, with no type or collection filter.
        /// </summary>
        public void RemoveObject(string internalId, string profile = null) {
            _truthConnection.DeleteTruthRecord(null, internalId, null, null, null, null, profile ?? Profile);
        }

        #endregion

        #region Purge

        public void MarkAsPurge(string type, string profile = null) { MarkAsPurge(type, string.Empty, profile ?? Profile); }

        /// <summary>
        /// Sets Purge to Purged on the records of a type and collection. Calling this first and
        /// then UpdatePurge for each record still present leaves Purged only on records not touched
        /// since, which GetPurged lists and DeletePurged removes.
        /// </summary>
        public void MarkAsPurge(string type, string collection, string profile = null) {
            var truthRecord = new TruthRecord { Purge = Purged };
            _truthConnection.UpdateTruthRecord(ref truthRecord, null, null, null, type, collection, null, profile ?? Profile);
            truthRecord = null;
        }

        public void UpdatePurge(string type, string internalId, string profile = null) { UpdatePurge(type, internalId, string.Empty, profile ?? Profile); }

        /// <summary>
        /// Clears the purge mark on the records with this internal id, type and collection.
        /// </summary>
        public void UpdatePurge(string type, string internalId, string collection, string profile = null) {
            var truthRecord = new TruthRecord { Purge = NotPurged };
            _truthConnection.UpdateTruthRecord(ref truthRecord, null, internalId, null, type, collection, null, profile ?? Profile);
            truthRecord = null;
        }

        public List<TruthRecord> GetPurged(string type, string profile = null) { return GetPurged(type, string.Empty, profile ?? Profile); }

        public List<TruthRecord> GetPurged(string type, string collection, string profile = null) {
            // Lists the records still carrying the Purged mark for the type and collection.
            return _truthConnection.GetTruthRecords(null, null, null, type, collection, Purged, profile ?? Profile);
        }

        public void DeletePurged(string type, string profile = null) {
            DeletePurged(type, string.Empty, profile ?? Profile);
        }

        public void DeletePurged(string type, string collection, string profile = null) {
            // Removes in one call every record still marked Purged for the type and collection, so
            // UpdatePurge must already have run for each record that should be kept.
            _truthConnection.DeleteTruthRecord(null, null, null, type, collection, Purged, profile ?? Profile);
        }

        #endregion

        #region Truth Record

        /// <summary>
        /// Inserts unconditionally, with no hash set and no lookup for an existing record; the
        /// Upsert methods call it only after both of their lookups miss.
        /// </summary>
        public void CreateTruthRecord(string type, string internalId, string externalId, string collection, string profile = null) {
            var record = new TruthRecord {
                                          Profile = profile ?? Profile,
                                          Type = type,
                                          InternalId = internalId,
                                          ExternalId = externalId,
                                          Collection = collection
                                         };
            _truthConnection.InsertTruth(ref record);
        }

        #endregion

        #region Upsert

        public void UpsertWithInternalId(object obj, string internalId, string externalId, string profile = null) {
            UpsertWithInternalId(obj, internalId, externalId, string.Empty, profile ?? Profile);
        }

        public void UpsertWithInternalId(object obj, string internalId, string externalId, string collection, string profile = null) {
            UpsertWithInternalId(obj.GetType().FullName, internalId, externalId, collection, profile ?? Profile);
        }

        public void UpsertWithInternalId(string type, string internalId, string externalId, string profile = null) {
            UpsertWithInternalId(type, internalId, externalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Tries the internal id first, then the external id, then inserts. A hit by internal id
        /// gets the new external id, and a hit by external id gets the new internal id, each
        /// written through the record-id overloads, which pass no profile.
        /// </summary>
        public void UpsertWithInternalId(string type, string internalId, string externalId, string collection, string profile = null) {
            var truthRecord = _truthConnection.GetTruthRecord(null, internalId, null, type, collection, null, profile ?? Profile);
            if (truthRecord != null) { UpdateExternalId(truthRecord.Id, externalId); }
            else {
                truthRecord = _truthConnection.GetTruthRecord(null, null, externalId, type, collection, null, profile ?? Profile);
                if (truthRecord != null) {
                    UpdateInternalId(truthRecord.Id, internalId);
                }
                else { CreateTruthRecord(type, internalId, externalId, collection, profile ?? Profile); }
            }

            truthRecord = null;
        }

        public void UpsertWithExternalId(object obj, string externalId, string internalId, string profile = null) {
            UpsertWithExternalId(obj, externalId, internalId, string.Empty, profile ?? Profile);
        }

        public void UpsertWithExternalId(object obj, string externalId, string internalId, string collection, string profile = null) {
            UpsertWithExternalId(obj.GetType().FullName, externalId, internalId, collection, profile ?? Profile);
        }

        public void UpsertWithExternalId(string type, string externalId, string internalId, string profile = null) {
            UpsertWithExternalId(type, externalId, internalId, string.Empty, profile ?? Profile);
        }

        /// <summary>
        /// Same three steps as UpsertWithInternalId, but trying the external id first, so when the
        /// two ids sit on different records, the one matched by external id is updated.
        /// </summary>
        public void UpsertWithExternalId(string type, string externalId, string internalId, string collection, string profile = null) {
            var truthRecord = _truthConnection.GetTruthRecord(null, null, externalId, type, collection, null, profile ?? Profile);
            if (truthRecord != null) { UpdateInternalId(truthRecord.Id, internalId); }
            else {
                truthRecord = _truthConnection.GetTruthRecord(null, internalId, null, type, collection, null, profile ?? Profile);
                if (truthRecord != null) {
                    UpdateExternalId(truthRecord.Id, externalId);
                }
                else { CreateTruthRecord(type, internalId, externalId, collection, profile ?? Profile); }
            }

            truthRecord = null;
        }

        #endregion

        #region ITruthConnection

        /// <summary>
        /// Forwards the record unchanged; unlike the other forwarding methods here, there is no
        /// profile argument to default.
        /// </summary>
        public bool InsertTruth(ref TruthRecord truthInsert) { return _truthConnection.InsertTruth(ref truthInsert); }

        /// <summary>
        /// Each forwarding method below replaces a null workflowId with Profile before calling the
        /// connection.
        /// </summary>
        public bool UpdateTruthRecord(ref TruthRecord truthUpdate, string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null) {
            return _truthConnection.UpdateTruthRecord(ref truthUpdate, id, internalId, externalId, typeName, compositeKey, purge, workflowId ?? Profile);
        }

        public bool DeleteTruthRecord(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null) {
            return _truthConnection.DeleteTruthRecord(id, internalId, externalId, typeName, compositeKey, purge, workflowId ?? Profile);
        }

        public List<TruthRecord> GetTruthRecords(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null) {
            return _truthConnection.GetTruthRecords(id, internalId, externalId, typeName, compositeKey, purge, workflowId ?? Profile);
        }

        public TruthRecord GetTruthRecord(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null) {
            return _truthConnection.GetTruthRecord(id, internalId, externalId, typeName, compositeKey, purge, workflowId ?? Profile);
        }

        public bool TruthRecordExists(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId = null) {
            return _truthConnection.TruthRecordExists(id, internalId, externalId, typeName, compositeKey, purge, workflowId ?? Profile);
        }

        /// <summary>
        /// Search lists are forwarded as they are, with no Profile fallback.
        /// </summary>
        public List<TruthRecord> GetTruthRecords(List<TruthNameValueMatch> searches) { return _truthConnection.GetTruthRecords(searches); }

        /// <summary>
        /// Builds an unsaved TruthRecord from name/value pairs. String fields are cast directly, so
        /// a non-string value throws InvalidCastException. Id and Hash must parse as integers and
        /// Created and Modified as dates, otherwise an Exception is thrown; for example, a Hash of
        /// "123" gives 123 and "abc" throws. Later entries for the same name overwrite earlier
        /// ones, names not handled in the switch are ignored, and an empty list gives a blank
        /// record.
        /// </summary>
        public TruthRecord PrepareTruthRecord(List<TruthNameValue> UpdateFields) {
            var record = new TruthRecord();

            foreach (var item in UpdateFields) {
                switch (item.Name) {
                    case TruthFieldsEnum.Id:
                        int val;
                        // A null or non-numeric Id value fails TryParse and throws.
                        if (int.TryParse((string)item.Value, out val)) { record.Id = val; }
                        else { throw new Exception(string.Format("The value {0} is not valid for a Truth Id, please provide a numeric value.", item.Value)); }

                        break;
                    case TruthFieldsEnum.Profile: record.Profile = (string)item.Value; break;
                    case TruthFieldsEnum.InternalId: record.InternalId = (string)item.Value; break;
                    case TruthFieldsEnum.ExternalId: record.ExternalId = (string)item.Value; break;
                    case TruthFieldsEnum.Type: record.Type = (string)item.Value; break;
                    case TruthFieldsEnum.Collection: record.Collection = (string)item.Value; break;
                    case TruthFieldsEnum.Created:
                        DateTime date;
                        if (DateTime.TryParse((string)item.Value, out date)) { record.Created = date; }
                        else { throw new Exception(string.Format("The value {0} is not valid for a Truth Modified date, please provide a date time value", item.Value)); }

                        break;
                    case TruthFieldsEnum.Modified:
                        DateTime modDate;
                        if (DateTime.TryParse((string)item.Value, out modDate)) { record.Modified = modDate; }
                        else { throw new Exception(string.Format("The value {0} is not valid for a Truth Modified date, please provide a date time value", item.Value)); }

                        break;
                    case TruthFieldsEnum.Hash:
                        int hash;
                        if (int.TryParse((string)item.Value, out hash)) { record.Hash = hash; }
                        else { throw new Exception(string.Format("The value {0} is not valid for a Truth Hash, please provide a numeric value.", item.Value)); }

                        break;
                }
            }

            return record;
        }

        #endregion
    }
}
