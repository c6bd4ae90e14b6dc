using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Shared.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Quaberia;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using ExportTypeEnum = Quaberia.Act.Act2010.QuaberiaApi.Settings.ExportTypeEnum;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// The QuaberiaApi is a API wrapper that provides ways for accessing relevant ACT! data
    /// via a standardized and simplified way.
    /// </summary>
    /// <typeparam name="QuaberiaType">The Quaberia API interface type</typeparam>
    /// <typeparam name="ActType">The ACT! API type</typeparam>
    /// <typeparam name="ActListType">The ACT! API list</typeparam>
    public abstract class QuaberiaActApiBase<QuaberiaType, ActType, ActListType> where QuaberiaType : BaseActObject, new()
                                                           where ActListType : System.Collections.IList
    {
        #region Fields

        /// <summary>
        /// The value is created on first use and shared by all instances and derived types.
        /// </summary>
        private static DateTime? _earliestActDate;

        protected ActFramework _actFramework;
        protected ITruth _truth;
        protected ILog _log;
        protected string _activeWorkflowId;

        /// <summary>
        /// Container for export settings.
        /// </summary>
        protected ExportSetting _exportSetting;

        /// <summary>
        /// This is the working modified date scope used by the current export, during the
        /// export any modified date additions this will be updated properly to track the export
        /// modified dates.
        /// </summary>
        private DateTime _workingLastDateTimeModified;

        /// <summary>
        /// The db fields that will be used for mapping extended ACT API only mapping
        /// </summary>
        private DBFieldDescriptor[] _dbFields;

        /// <summary>
        /// Cached map of the custom fields (mapped using field display name)
        /// </summary>
        private Dictionary<string, DBFieldDescriptor> _customFieldsMap;

        /// <summary>
        /// Cached map of the real fields (mapped using table.field)
        /// </summary>
        private Dictionary<string, DBFieldDescriptor> _realFieldsMap;

        /// <summary>
        /// Stores the instance of the RichTextBox control class.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtfConverter;

        #endregion Fields

        #region Abstract Methods

        /// <summary>
        /// Gets the last modified date from the ACT! type data.  Specifically used to track last modified date and times for export
        /// A derived class needs to be written for each implentation type of REST
        /// </summary>
        /// <param name="actType">The ACT! data to extract Unique Id and external id if available</param>
        /// <returns>The last modified date from ACT! API</returns>
        public abstract DateTime GetLastModifiedDateFromActType(ActType actType);

        /// <summary>
        /// Coverts ACT! data to a Quaberia Data type - You should not call this from outside the derived class, use GetQuaberiaTypeFromActType() instead
        /// </summary>
        /// <param name="actType">The ACT! data to convert</param>
        /// <returns>The resulting Quaberia type</returns>
        protected abstract QuaberiaType PopulateQuaberiaTypeFromActType(ActType actType);

        /// <summary>
        /// Deletes an instance of an ACT! type on ACT! inner API object
        /// 
        /// NOTE: If used to delete a Task or Event you must delete the Task then make a delete request for the regarding object
        /// </summary>
        /// <param name="actType">The ACT! object instance</param>
        protected abstract void DeleteActType(ActType actType);

        /// <summary>
        /// Creates a new ACT! type and populates with the mandatory fields - You should not call this directly use SetActTypeFromQuaberiaType()
        /// 
        /// You should also call 'PopulateActTypeFromQuaberiaType()' after creation
        /// 
        /// If there is no need for the data i.e the import is creating a Email then there will be no need to call 'PopulateActTypeFromQuaberiaType()" after creation
        /// </summary>
        /// <param name="quaberiaType">Create and populate an ACT Type from the mandating fields from quaberiaType</param>
        /// <returns>The resulting ACT! type</returns>
        protected abstract ActType CreateNewActType(QuaberiaType quaberiaType);

        /// <summary>
        /// Populates an ACT type from a Quaberia Type data structure
        /// </summary>
        /// <param name="actType">The act type</param>
        /// <param name="quaberiaType">The quaberia type</param>
        protected abstract void PopulateActTypeFromQuaberiaType(ActType actType, QuaberiaType quaberiaType);

        /// <summary>
        /// Gets the ID Guid from the ACT! type
        /// </summary>
        /// <param name="actType">The ACT! type</param>
        /// <returns>The ID Guid of the record</returns>
        public abstract Guid GetIdFromActType(ActType actType);

        /// <summary>
        /// Gets ACT! type from list of ID's
        /// </summary>
        /// <param name="ids">List of IDs to retrieve</param>
        /// <returns>List of ACT! type defined from ACT! API base class</returns>
        public abstract List<ActType> GetListOfActType(Guid[] ids);

        /// <summary>
        /// Gets the children records that are linked for a parent ACT! type
        /// </summary>
        /// <param name="linkedRecord">The parent ACT! interface record</param>
        /// <returns>Returns the list of child records</returns>
        public abstract ActListType GetActRecords(ISupportDataExchangeEntity linkedRecord);
        #endregion

        #region Methods

        protected static DateTime EarliestActDate
        {
            get
            {
                // 1 January 1753 is the lowest date a SQL Server datetime column accepts, so
                // earlier dates cannot be stored.
                if (!_earliestActDate.HasValue)
                    _earliestActDate = new DateTime(1753, 1, 1);

                return _earliestActDate.Value;
            }
        }

        /// <summary>
        /// Gets the last modified export working date and time
        /// </summary>
        public DateTime WorkingLastDateTimeModified
        {
            get { return _workingLastDateTimeModified; }
        }

        /// <summary>
        /// Allows linking based on the export rules
        /// </summary>
        private bool DisableLink { get; set; }

        /// <summary>
        /// Instantiate the Quaberia API Base
        /// </summary>
        /// <param name="actFramework">The ACT! Framework object to use in communicates</param>
        /// <param name="log">Optional log</param>
        /// <param name="truth">Optional truth</param>
        /// <param name="activeWorkflowId">The active workflow Id/Name to pass to truth</param>
        /// <param name="dbFields">Gets the extended mapping metadata</param>
        protected QuaberiaActApiBase(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, DBFieldDescriptor[] dbFields, ExportSetting exportSetting)
        {
            this._actFramework = actFramework;
            this._truth = truth;
            this._log = log;
            this._activeWorkflowId = activeWorkflowId;
            this._dbFields = dbFields;

            this._customFieldsMap = new Dictionary<string, DBFieldDescriptor>();
            this._realFieldsMap = new Dictionary<string, DBFieldDescriptor>();

            _exportSetting = exportSetting;

            // Linking starts enabled. It is turned off only while RetrieveQuaberiaLinksFromActLinks
            // is running.
            DisableLink = false;
        }

        /// <summary>
        /// Get a Quaberia API Type from an underlying Act API Type
        /// </summary>
        /// <param name="actType">The Act API type data</param>
        /// <returns>The Quaberia API type</returns>
        public QuaberiaType GetQuaberiaTypeFromActType(ActType actType)
        {
            // Stays at the default value when an export of type New skips a record that is already
            // mapped. The caller then gets null and nothing is tracked.
            QuaberiaType quaberiaType = default(QuaberiaType);
            TruthRecord truthRecord = null;
            string internalId = null;

            try
            {
                internalId = GetIdFromActType(actType).ToString();

                truthRecord = GetTruthRecordByInternalId(internalId);

                // An export of type New only takes records that have no truth record yet, meaning
                // they were never mapped. Every other export type always populates the record and
                // then decides below whether to keep it.
                if ((_exportSetting.ExportType == ExportTypeEnum.New && truthRecord == null) ||
                    _exportSetting.ExportType != ExportTypeEnum.New)
                {
                    quaberiaType = PopulateQuaberiaTypeFromActType(actType);

                    // If there is no source object hash based on the truth connection, this must be new data
                    // therefore it should be exported
                    if (_exportSetting.ExportType == ExportTypeEnum.QuaberiaModified &&
                        truthRecord != null &&
                        _truth.GetObjectHash(quaberiaType) == truthRecord.Hash)
                    {
                        // No change
                        quaberiaType = default(QuaberiaType);
                    }
                    else
                    {
                        // UniqueId always carries the ACT! Guid as a string. Id carries the
                        // outside system's id, or an empty string when no mapping exists yet.
                        quaberiaType.UniqueId = internalId; // Assign the ACT! ID to the Quaberia object
                        quaberiaType.Id = truthRecord != null ? truthRecord.ExternalId : string.Empty; // Assign the source API ID to the Quaberia object

                        // Track the last modified date/time
                        UpdateWorkingLastModifiedDateTime(GetLastModifiedDateFromActType(actType));
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the caller still gets an object that carries the ACT! id and the
                // error. A failing record therefore shows up in the results without stopping the
                // other records.
                if (quaberiaType == null)
                    quaberiaType = new QuaberiaType();

                quaberiaType.UniqueId = internalId;

                // Raise this as a field error but do not throw (allows other records to save)
                quaberiaType.Messages.Add(new Message() { Type = Message.MessageType.Error, Description = ex.Message });

                // Error on getting the current
                if (_log != null)
                    _log.Error(ex);
            }

            // Also track any changes if quaberiaType is not null and we don't have any fields with errors
            if (quaberiaType != null && !quaberiaType.HasErrors())
            {
                UpdateWorkingLastModifiedDateTime(GetLastModifiedDateFromActType(actType));

                // Create or update truth connection
                if (truthRecord == null)
                    InsertTruthRecord(quaberiaType.UniqueId, quaberiaType.Id, quaberiaType); // Create if null
                else
                    UpdateTruthRecord(ref truthRecord, quaberiaType); // Update
            }

            return quaberiaType;
        }

        /// <summary>
        /// General purpose lookup for a Quaberia type and associated act type
        /// </summary>
        /// <param name="quaberiaType">The quaberia base type</param>
        /// <param name="actId">The act id - to be determined, if the function returns null</param>
        /// <param name="truthRecord">The truth record - to be determined, if the function returns null</param>
        /// <returns>The found act type instance or null</returns>
        protected ActType LookupActType(BaseActObject quaberiaType, out Guid actId, out TruthRecord truthRecord)
        {
            ActType actType = default(ActType);
            truthRecord = null;
            actId = Guid.Empty;

            // First try looking up using the active record's external Id, this is the Guid
            // assigned by ACT
            if (IsValidActId(quaberiaType.UniqueId, out actId))
            {
                // Lookup the ID
                actType = GetActTypeById(actId);
            }

            // This step runs only when the Guid lookup found nothing and an outside id is present.
            // The truth record is kept in truthRecord even if it points at an ACT! record that no
            // longer exists, so callers can update that record instead of inserting a duplicate.
            if (actType == null && !string.IsNullOrEmpty(quaberiaType.Id))
            {
                // Try and lookup the truth connection, using the ID (the ID should be the
                // unique id of the source API)
                truthRecord = GetTruthRecordByExternalId(quaberiaType.Id);

                // See if we have a valid record and an ID
                if (truthRecord != null && IsValidActId(truthRecord.InternalId, out actId))
                {
                    // Lookup the ID
                    actType = GetActTypeById(actId);
                }
            }

            // The derived lookup needs the concrete type. Link objects or other BaseActObject
            // instances that are not QuaberiaType skip this step.
            if (actType == null && quaberiaType is QuaberiaType)
            {
                // This is a non generic Quaberia type, we can cast it to the correct type
                // and try a powerful lookup capability
                actType = OverridableLookup((QuaberiaType)(object)quaberiaType);
            }

            // The UniqueId is overwritten with the id of the record actually found. A stale or
            // missing Guid supplied by the caller is therefore replaced before the record is saved
            // and mapped.
            if (actType != null)
            {
                // Always ensure the Quaberia type's UID is updated from the actual act API
                // type being manipulated, where an ID is supplies a by pass (via truth)
                // or where data is found from a lookup function
                quaberiaType.UniqueId = GetIdFromActType(actType).ToString();
            }

            return actType;
        }

        /// <summary>
        /// Sets an ACT! type's data from a Quaberia type data
        /// </summary>
        /// <param name="quaberiaType">The Quaberia type instance to read</param>
        /// <returns>The updated or new ACT! data instance</returns>
        public ActType SetActTypeFromQuaberiaType(QuaberiaType quaberiaType)
        {
            TruthRecord truthRecord = null;
            Guid newId = Guid.Empty;

            // Lookup an existing instance, lookup functions will update the UniqueId based on the type of lookup
            ActType actType = LookupActType(quaberiaType, out newId, out truthRecord);
            bool willBeNew = false;

            try
            {
                if (actType == null)
                {
                    // Couldn't find a record, create a new one
                    willBeNew = true;
                    actType = CreateNewActType(quaberiaType);
                    newId = GetIdFromActType(actType);

                    // Child links are populated before the fields. Derived classes may need the
                    // parent Guid, which for a new record only exists after CreateNewActType.
                    PopulateQuaberiaTypeChildLinks(quaberiaType, newId);
                    PopulateActTypeFromQuaberiaType(actType, quaberiaType);
                }
                else
                {
                    willBeNew = false;
                    newId = GetIdFromActType(actType);

                    PopulateQuaberiaTypeChildLinks(quaberiaType, newId);
                    PopulateActTypeFromQuaberiaType(actType, quaberiaType);
                }

                // Saving comes before the after-update hook, because some links can only be set on
                // a record that has already been saved.
                UpdateActType(actType);
                PopulateActTypeFromQuaberiaTypeAfterUpdate(actType, quaberiaType);

                // The UniqueId is set only after a successful save. If an exception occurs, it
                // keeps the value from the lookup.
                quaberiaType.UniqueId = newId.ToString();
            }
            catch (Exception ex)
            {
                // Raise this as a field error but do not throw (allows other records to save)
                quaberiaType.Messages.Add(new Message() { Type = Message.MessageType.Error, Description = ex.Message });

                if (_log != null)
                    _log.Error(ex);
            }

            // The mapping is recorded only when the whole write succeeded, whether that is a new
            // record or an update.
            if (!quaberiaType.HasErrors())
            {
                // Update truth record
                if (truthRecord == null)
                    InsertTruthRecord(quaberiaType.UniqueId, quaberiaType.Id, quaberiaType);
                else
                    UpdateTruthRecord(ref truthRecord, quaberiaType);
            }
            else
            {
                // If the source of the update was not truth and a new ACT instance was created
                // attempt to delete the record
                if (willBeNew && actType != null)
                {
                    // Hacky but attempt to delete
                    try { DeleteActType(actType); }
                    catch { }
                }
            }

            return actType;
        }

        /// <summary>
        /// Provides in dervied classes look up a ACT locally against a given information available to the API
        /// For example where a derived API has additional text fields that have not been exposed for look up in a truth table
        /// the derived class can check this field in the quaberia data and look up the Act API.
        /// </summary>
        /// <param name="quaberiaType">The Quaberia Type to assist in look-up</param>
        /// <returns>The act type when found otherwise null</returns>
        protected virtual ActType OverridableLookup(QuaberiaType quaberiaType)
        {
            return default(ActType);
        }

        /// <summary>
        /// Gets an ACT! type from it's underlying ID
        /// </summary>
        /// <param name="id">the ACT! ID</param>
        /// <returns>The ACT! type</returns>
        public virtual ActType GetActTypeById(Guid id)
        {
            ActType actType = default(ActType);

            // An empty Guid never reaches the ACT! query; null or default is returned instead.
            if (id != Guid.Empty)
            {
                Guid[] ids = new Guid[] { id };

                List<ActType> actTypes = this.GetListOfActType(ids);
                // Only the first match is used. A null list or an empty list both give the default
                // value.
                if (actTypes != null && actTypes.Count > 0)
                {
                    actType = actTypes[0];
                }
            }

            return actType;
        }

        /// <summary>
        /// Gets list of Id's from a underlying ACT! type list - uses the IList interface type enumerator
        /// to iterate the list for child items
        /// </summary>
        /// <param name="actListType">The act list container</param>
        /// <returns>List of string id's</returns>
        protected List<Guid> GetIdListFromActListType(ActListType actRecordList)
        {
            List<Guid> idList = new List<Guid>();

            // Do a null check
            if (actRecordList != null)
            {
                // Null entries in the list are skipped, so the result can be shorter than the
                // list. Duplicate ids are kept.
                System.Collections.IEnumerator enumerator = actRecordList.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    ActType actType = (ActType)enumerator.Current;

                    // Sanity check this result    
                    if (actType != null)
                    {
                        idList.Add(GetIdFromActType(actType));
                    }
                }
            }

            return idList;
        }

        /// <summary>
        /// Gets a list of links and put into a list of acttype objects, uses IList interface to do enumeration
        /// </summary>
        /// <param name="actListType">The act list container</param>
        /// <returns>List of string id's</returns>
        protected List<ActType> GetActListTypeAsList(ActListType actRecordList)
        {
            List<ActType> quaberiaList = new List<ActType>();

            // Do a null check
            if (actRecordList != null)
            {
                System.Collections.IEnumerator enumerator = actRecordList.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    // Null entries are copied as they are. Callers must handle them.
                    quaberiaList.Add((ActType)enumerator.Current);
                }
            }

            return quaberiaList;
        }

        /// <summary>
        /// Selects the first item from a underlying ACT! type list - uses the IList interface type enumerator
        /// to iterate the list for child items
        /// </summary>
        /// <param name="actListType">The act list container</param>
        /// <returns>List of string id's</returns>
        protected ActType GetFirstInActListType(ActListType actRecordList)
        {
            ActType act = default(ActType);

            // Reading through the enumerator, rather than through an index, still gives the first
            // item when the list holds a new, unsaved record. An empty list gives the default
            // value. A null list throws.
            System.Collections.IEnumerator enumerator = actRecordList.GetEnumerator();

            // Select the first item, this supports getting the id even though theres is a 'New' flag
            while (enumerator.MoveNext())
            {
                act = (ActType)enumerator.Current;
                break;
            }

            return act;
        }
        /// <summary>
        /// Derive classes populate relative links.
        /// 
        /// This is also used to populate the child Id from the parent Id and strings where the API object itself may not need it
        /// </summary>
        /// <param name="quaberiaType">The Quaberia type to act on</param>
        /// <param name="parentId">The parent's Id to associate with</param>
        protected virtual void PopulateQuaberiaTypeChildLinks(QuaberiaType quaberiaType, Guid parentId)
        {
        }

        /// <summary>
        /// Derived classes can call this to populate and child links after the API object has done a final update
        /// </summary>
        /// <param name="actType">The Act! type instance to extract Parent link from</param>
        /// <param name="quaberiaType">The Quaberia instance to populate the child link</param>
        protected virtual void PopulateActTypeFromQuaberiaTypeAfterUpdate(ActType actType, QuaberiaType quaberiaType)
        {
            // No base implementation
        }

        /// <summary>
        /// Called when the Act! type object needs to be updated, this method should be used by derived classes
        /// where an API Save/Update action needs to be called
        /// </summary>
        /// <param name="actType">The Act! type to action</param>
        protected virtual void UpdateActType(ActType actType)
        {
            // Derived classes to provide an implementation
        }

        /// <summary>
        /// Checks if a string id is really a valid ID string such as a Guid
        /// </summary>
        /// <param name="stringId">The string id to attempt parsing</param>
        /// <param name="guidId">The resulting Guid from the string</param>
        /// <returns>True if the Id was a valid Guid</returns>
        protected static bool IsValidActId(string stringId, out Guid guidId)
        {
            // Clear the guid
            guidId = Guid.Empty;

            // Returns false for null, an empty string, or any text that is not a Guid. guidId is
            // always Guid.Empty on false.
            return (!string.IsNullOrEmpty(stringId) && Guid.TryParse(stringId, out guidId));
        }

        /// <summary>
        /// Gets the field descriptor based on the field name
        /// </summary>
        /// <param name="actFieldName">The field name</param>
        /// <param name="isReal">True when looking up bying table.column</param>
        /// <returns></returns>
        protected DBFieldDescriptor LookupFieldDescriptor(string actFieldName, bool isReal)
        {
            DBFieldDescriptor result = null;

            // Attempt to find in the field descriptor list
            foreach (DBFieldDescriptor fieldDescriptor in _dbFields)
            {
                // A real lookup compares against "TABLE.COLUMN" in upper case, so callers must
                // pass the name in upper case; for example "CONTACT.NAME". A display-name lookup
                // compares exactly, so case matters.
                if (actFieldName == (isReal ? string.Format("{0}.{1}", 
                    fieldDescriptor.TableName.ToUpper(), 
                    fieldDescriptor.ColumnName.ToUpper()) : fieldDescriptor.DisplayName))
                {
                    result = fieldDescriptor;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the field descriptor based cache entry (or adds if not present) based on the field name
        /// </summary>
        /// <param name="actFieldName">The field name</param>
        /// <param name="isReal">True when looking up bying table.column</param>
        /// <returns></returns>
        protected DBFieldDescriptor LookupFieldDescriptorFromCache(string actFieldName, bool isReal)
        {
            bool updateRealMap = false;

            DBFieldDescriptor result = null;

            // First look for a value in the cache
            if (!isReal)
            {
                // Names that are not found are not cached, so each call with an unknown name scans
                // the descriptor list again.
                if (!_customFieldsMap.ContainsKey(actFieldName))
                {
                    result = this.LookupFieldDescriptor(actFieldName, isReal);
                    // Add to cached values
                    if (result != null)
                    {
                        _customFieldsMap.Add(actFieldName, result);
                        updateRealMap = true;
                    }
                }
                else
                {
                    result = _customFieldsMap[actFieldName];
                }
            }

            if (isReal)
            {
                // Cache a real version
                if (!_realFieldsMap.ContainsKey(actFieldName))
                {
                    result = this.LookupFieldDescriptor(actFieldName, isReal);
                    // Add to cached values
                    if (result != null)
                    {
                        updateRealMap = true;
                    }
                }
                else
                {
                    result = _realFieldsMap[actFieldName];
                }
            }

            // If we updated any values also update the reals
            if (updateRealMap)
                _realFieldsMap[$"{result.TableName.ToUpper()}.{result.ColumnName.ToUpper()}"] = result;
            
            return result;
        }

        /// <summary>
        /// The descriptor mapping without a direction (see readActValue false below).
        /// </summary>
        protected void MapQuaberiaValueToActValue<QuaberiaValueType>(object actObjectInstance, string actFieldName, bool isReal,
            Func<QuaberiaValueType> getQuaberiaValue, Action<QuaberiaValueType> setQuaberiaValue, BaseActObject quaberiaObject)
        {
            MapQuaberiaValueToActValue(actObjectInstance, actFieldName, isReal, getQuaberiaValue, setQuaberiaValue, quaberiaObject, false);
        }

        /// <summary>
        /// Maps a Quaberia value to an Act! value by using the field descriptors in Act API(s) Man File Definition
        /// </summary>
        /// <typeparam name="QuaberiaValueType">The type of the Quaberia object instance property</typeparam>
        /// <param name="actObjectInstance">The Act! object to apply the mapping, note extended Act API only</param>
        /// <param name="actFieldName">The ACT Field name to read</param>
        /// <param name="isReal">True when the field is expressed in table.column or false to consider display name</param>
        /// <param name="getQuaberiaValue">The delegate function to get the Quaberia value from the Quaberia object</param>
        /// <param name="setQuaberiaValue">The delegate function to set the Quaberia value in the Quaberia object</param>
        /// <param name="readActValue">True to read the mapping from ACT!: The ACT value is treated as a master value and where 
        /// the Quaberia value is null and there is an ACT! value available then this will be copied and vice-versa where the 
        /// ACT! value is null and the Quaberia value isn't then the Quaberia value is copied to ACT! This is applicable during export</param>
        protected void MapQuaberiaValueToActValue<QuaberiaValueType>(object actObjectInstance, string actFieldName, bool isReal, 
            Func<QuaberiaValueType> getQuaberiaValue, Action<QuaberiaValueType> setQuaberiaValue, BaseActObject quaberiaObject, bool readActValue)
        {
            try
            {
                DBFieldDescriptor fieldDescriptor = LookupFieldDescriptorFromCache(actFieldName, isReal);

                if (fieldDescriptor != null)
                {
                    // Pick up the cast types
                    Type sourceType = typeof(QuaberiaValueType);
                    // The target type comes from the descriptor's property type and not from the
                    // generic argument. This is why values are converted in both directions.
                    Type targetType = fieldDescriptor.PropertyType;

                    QuaberiaValueType quaberiaValue = getQuaberiaValue.Invoke();

                    // Get the actual value of the corresponding property... This seems a little
                    // hacky, but this is how the data field descriptors perhaps intentionally implemented.
                    object actValue = fieldDescriptor.GetValue(actObjectInstance);

                    // With readActValue, a non-null ACT! value always wins. Without it, the ACT!
                    // value still fills an empty Quaberia value. ACT! is written only when the
                    // Quaberia value is set and differs from the ACT! value. A null ACT! value with
                    // readActValue set never touches either side.
                    if (actValue != null && (readActValue || quaberiaValue == null))
                    {
                        // Map the value from ACT property to Quaberia
                        setQuaberiaValue.Invoke((QuaberiaValueType)this.ChangeType(actValue, sourceType, actFieldName, quaberiaObject));
                    }
                    else if (!readActValue && quaberiaValue != null && !quaberiaValue.Equals(actValue))
                    {
                        // Map the value from Quaberia property to ACT.... 
                        fieldDescriptor.SetValue(actObjectInstance, this.ChangeType(quaberiaValue, targetType, actFieldName, quaberiaObject));
                    }
                }
                else
                    quaberiaObject.Messages.Add(new Message() { Type = Message.MessageType.Warning, Description =
                        $"The ACT! field with {(isReal ? "database column" : "friendly field")} name '{actFieldName}', could not be found, this might be because the field is not in your version of ACT! or the field has been removed or renamed." });
            }
            catch (Exception ex)
            {
                quaberiaObject.Messages.Add(new Message()
                {
                    Type = Message.MessageType.Warning,
                    Description = $"The ACT! field with {(isReal ? "database column" : "friendly field")} " +
                    $"name '{actFieldName}', could not be {(readActValue ? "read" : "set")}, this might be because the field is not in your version of ACT! or the field has been removed or renamed {(!readActValue? "or is read only " : string.Empty) }: {ex.Message}"
                });
            }
        }

        /// <summary>
        /// Maps an Act! value to a Quaberia value by using the anonymous function delegates and a target name
        /// 
        /// This function also supports changing the type if there are bindings to the source and target type
        /// 
        /// Scenarios supported:
        /// 
        /// When the value change is in the source Act! type object (and readActValue is true)
        /// 1. Where there is a value in the Act! type and null in the Quaberia type, the value is mapped
        /// 2. Where there is a null in the Act! type and a value in the Quaberia type, the value is not mapped
        /// Reversed when the value change is a result of a change in Quaberia type object (and readActValue is false)
        /// </summary>
        /// <typeparam name="ActValueType">Source object type for Act!</typeparam>
        /// <typeparam name="QuaberiaValueType">Targeted object type to for Quaberia</typeparam>
        /// <param name="actObject">The act object to be mapped</param>
        /// <param name="getActValue">Function to get the value from Act! type</param>
        /// <param name="setActValue">Function to copy the value to Act!</param>
        /// <param name="getQuaberiaValue">Function to get the value from Quaberia</param>
        /// <param name="setQuaberiaValue">Function to copy the value to Quaberia</param>
        /// <param name="targetName">A strong for displaying warning messages</param>
        /// <param name="quaberiaObject">Quaberia Type base to add messages to</param>
        /// <param name="readActValue">True to take the value from Act, false to write to Act (see above note)</param>
        protected void MapQuaberiaValueToActValue<ActValueType, QuaberiaValueType>(Func<ActValueType> getActValue, Action<ActValueType> setActValue, 
            Func<QuaberiaValueType> getQuaberiaValue, Action<QuaberiaValueType> setQuaberiaValue, string targetName, BaseActObject quaberiaObject, bool readActValue)
        {
            // Get the values via delegate functions
            QuaberiaValueType quaberiaValue = getQuaberiaValue.Invoke();
            ActValueType actType = getActValue.Invoke();

            // The rules are the same as in the descriptor-based overload, but the values are read
            // and written through the delegates.
            if (actType != null && (readActValue || quaberiaValue == null))
            {
                // Set the Quaberia value, where the Quaberia value is not 
                setQuaberiaValue.Invoke(this.ChangeType<QuaberiaValueType, ActValueType>(actType, targetName, quaberiaObject));
            }
            else if (!readActValue && quaberiaValue != null && !quaberiaValue.Equals(actType))
            {
                // Write from Quaberia to Act!
                setActValue.Invoke(this.ChangeType<ActValueType, QuaberiaValueType>(quaberiaValue, targetName, quaberiaObject));
            }
        }

        /// <summary>
        /// The delegate mapping without a direction: a value missing on the Quaberia side is read from
        /// Act!, a value present is written to Act!. With treatDefaultAsIgnoreable an Act! value equal
        /// to its type's default is not read.
        /// </summary>
        protected void MapQuaberiaValueToActValue<ActValueType, QuaberiaValueType>(Func<ActValueType> getActValue, Action<ActValueType> setActValue,
            Func<QuaberiaValueType> getQuaberiaValue, Action<QuaberiaValueType> setQuaberiaValue, string fieldName, BaseActObject quaberiaObject, bool validzRequired = false, bool treatDefaultAsIgnoreable = false)
        {
            if (treatDefaultAsIgnoreable && getQuaberiaValue.Invoke() == null && EqualityComparer<ActValueType>.Default.Equals(getActValue.Invoke(), default(ActValueType)))
                return;

            MapQuaberiaValueToActValue(getActValue, setActValue, getQuaberiaValue, setQuaberiaValue, fieldName, quaberiaObject, false);
        }

        /// <summary>
        /// Links through the API's own link type (the lookup type of a searchable API, otherwise Link).
        /// </summary>
        protected List<Guid> UpdateAndRetrieveNewLinks<InnerQuaberiaType, InnerActType, InnerActListType, ActReturnListType>(string linkName, List<BaseActObject> quaberiaObjects,
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaApi, Func<ActReturnListType> currentLinksDelegate)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerActListType : System.Collections.IList
            where ActReturnListType : System.Collections.IList
        {
            return (List<Guid>)InvokeWithLinkType("UpdateAndRetrieveNewLinks", quaberiaApi, new[] { typeof(InnerQuaberiaType), typeof(InnerActType), typeof(InnerActListType), typeof(ActReturnListType) },
                linkName, quaberiaObjects, quaberiaApi, currentLinksDelegate);
        }

        /// <summary>
        /// Links through the API's own link type, where the current links are translated to the inner type.
        /// </summary>
        protected List<Guid> UpdateAndRetrieveNewLinks<InnerQuaberiaType, InnerActType, InnerActListType, ActReturnType>(string linkName, List<BaseActObject> quaberiaObjects,
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaApi, Func<IEnumerable<ActReturnType>> currentLinksDelegate, Func<ActReturnType, InnerActType> getInnerActType)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerActListType : System.Collections.IList
        {
            Func<List<ActReturnType>> currentLinks = () => new List<ActReturnType>(currentLinksDelegate.Invoke() ?? new ActReturnType[0]);
            return (List<Guid>)InvokeWithLinkType("UpdateAndRetrieveNewLinks", quaberiaApi, new[] { typeof(InnerQuaberiaType), typeof(InnerActType), typeof(InnerActListType), typeof(ActReturnType), typeof(List<ActReturnType>) },
                linkName, quaberiaObjects, quaberiaApi, currentLinks, getInnerActType);
        }

        /// <summary>
        /// Retrieves the links through the API's own link type.
        /// </summary>
        protected void RetrieveQuaberiaLinksFromActLinks<InnerQuaberiaType, InnerActType, InnerActListType, ActReturnListType>(List<BaseActObject> quaberiaListToPopulate,
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaApi, Func<ActReturnListType> currentLinksDelegate, LinkedExportTypeEnum linkExportSetting)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerActListType : System.Collections.IList
            where ActReturnListType : System.Collections.IList
        {
            InvokeWithLinkType("RetrieveQuaberiaLinksFromActLinks", quaberiaApi, new[] { typeof(InnerQuaberiaType), typeof(InnerActType), typeof(InnerActListType), typeof(ActReturnListType) },
                quaberiaListToPopulate, quaberiaApi, currentLinksDelegate, linkExportSetting);
        }

        /// <summary>
        /// Calls the overload of a method that takes the link type as its second type argument.
        /// </summary>
        private object InvokeWithLinkType(string methodName, object quaberiaApi, Type[] typeArguments, params object[] arguments)
        {
            Type linkType = typeof(Link);
            for (Type type = quaberiaApi.GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(QuaberiaActApiSearchableBase<,,,>))
                    linkType = type.GetGenericArguments()[1];
            }

            List<Type> types = new List<Type>(typeArguments);
            types.Insert(1, linkType);

            System.Reflection.MethodInfo method = typeof(QuaberiaActApiBase<QuaberiaType, ActType, ActListType>).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetGenericArguments().Length == types.Count && m.GetParameters().Length == arguments.Length);
            try
            {
                return method.MakeGenericMethod(types.ToArray()).Invoke(this, arguments);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Does dynamic change of type where the return is of a defined type
        /// </summary>
        /// <typeparam name="TargetType">The target type</typeparam>
        /// <typeparam name="SourceType">The source type</typeparam>
        /// <param name="value">The value to dynamically change</param>
        /// <param name="targetName">The error display target name if we encounter any errors</param>
        /// <param name="quaberiaObject">The quaberiaObject if we encounter any errors</param>
        /// <returns>The resulting type</returns>
        protected TargetType ChangeType<TargetType, SourceType>(SourceType value, string targetName, BaseActObject quaberiaObject)
        {
            // Returns default(TargetType) only when TargetType is a reference type. For value
            // types, a failed conversion gives null and the cast throws.
            return (TargetType)this.ChangeType(value, typeof(TargetType), targetName, quaberiaObject);
        }

        /// <summary>
        /// Does dynamic change of type when a target type is defined
        /// </summary>
        /// <param name="value">The value to dynamically change</param>
        /// <param name="targetType">The target type</param>
        /// <param name="targetName">The error display target name if we encounter any errors</param>
        /// <param name="quaberiaObject">The quaberiaObject if we encounter any errors</param>
        /// <returns>The resulting type</returns>
        protected object ChangeType(object value, Type targetType, string targetName, BaseActObject quaberiaObject)
        {
            object returnValue = null;

            // A null value or a null target type returns null without adding any warning.
            if (value != null && targetType != null)
            {
                string enumString;

                try
                {
                    // Enums are matched by name, through ToString. For example, an ACT! value
                    // named High maps to the target enum member named High, whatever their numbers
                    // are. A name with no match throws, and that is reported as a warning.
                    if (targetType.IsEnum == true)
                    {
                        // ACT Enums do not convert to strongly named Quaberia enums hence the copy issue - so see if there is a corresponding value in the Act enum
                        enumString = value.ToString();

                        foreach (var enumValue in targetType.GetEnumValues())
                        {
                            if (enumValue.ToString() == enumString.ToString())
                            {
                                returnValue = enumValue;
                                break;
                            }
                        }

                        if (returnValue == null)
                        {
                            throw new Exception($"An error occurred while trying to find the value {enumString}");
                        }
                    }
                    else
                    {
                        // Not enums, therefore a primative or at least not enums, hopefully will copy to anonymous types correctly,
                        // some types requires special handling
                        switch (targetType.Name)
                        {
                            // These conversions parse the value's text. They use the current
                            // culture for dates and decimals, so a string written under one
                            // culture may fail or be misread under another.
                            case "DateTime": returnValue = DateTime.Parse(value.ToString()); break;
                            case "Decimal": returnValue = decimal.Parse(value.ToString()); break;
                            case "Boolean": returnValue = bool.Parse(value.ToString()); break;
                            case "Int32": returnValue = int.Parse(value.ToString()); break;
                            case "String": returnValue = value.ToString(); break;
                            // Every other target type receives the value unchanged, with no
                            // conversion. For a mismatched type, the cast done by the caller must
                            // succeed.
                            default: returnValue = value; break;
                        }

                    }

                }
                catch (Exception ex) 
                {
                    if (_log != null)
                        _log.Error(ex);

                    // Create an error message if required
                    quaberiaObject.Messages.Add(new Message() { Type = Message.MessageType.Warning, Description =
                    $"Failed to set the field {targetName} with value {value} : {ex.Message}" });
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Updates records and externally returns the list of links as Id's, filtering out the known links
        /// 
        /// The return value is a list of newly created ID's instantiated from the link information
        /// </summary>
        /// <typeparam name="InnerQuaberiaType">The inner Quaberia type representing the foreign object</typeparam>
        /// <typeparam name="InnerQuaberiaLookupType">The inner Quaberia type, where use as t input it indicates a lookup and not an insert/update</typeparam>
        /// <typeparam name="InnerActType">The inner type of the REST API, where the object is not the same the foreign object is a API type</typeparam>
        /// <typeparam name="InnerActListType">The inner list type of the REST API, a IList of InnerActType</typeparam>
        /// <param name="linkName">Friendly link name for messages</param>
        /// <param name="quaberiaObjects">List of parent object to search for links</param>
        /// <param name="quaberiaApi">The child object instance to manipulate</param>
        /// <param name="currentLinksDelegate">Delegate function to return results of existing links</param>
        /// <returns>Returns a list of newly instantiated links</returns>
        protected List<Guid> UpdateAndRetrieveNewLinks<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType, ActReturnListType>(
            string linkTypeName,
            List<BaseActObject> quaberiaLinks,
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaLinksRepo,
            Func<ActReturnListType> GetActLinks)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerQuaberiaLookupType : Link, new()
            where InnerActListType : System.Collections.IList
            where ActReturnListType : System.Collections.IList
        {
            // Without a translating delegate, each item in the current-links list must itself be
            // an InnerActType.
            return UpdateAndRetrieveNewLinks<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType, InnerActType, ActReturnListType>(linkTypeName, quaberiaLinks, quaberiaLinksRepo, GetActLinks, null);
        }
        /// <summary>
        /// Updates records and externally returns the list of links as Id's, filtering out the known links
        /// 
        /// The return value is a list of newly created ID's instantiated from the link information
        /// </summary>
        /// <typeparam name="InnerQuaberiaType">The inner Quaberia type representing the foreign object</typeparam>
        /// <typeparam name="InnerQuaberiaLookupType">The inner Quaberia type, where use as t input it indicates a lookup and not an insert/update</typeparam>
        /// <typeparam name="InnerActType">The inner type of the REST API, where the object is not the same the foreign object is a API type</typeparam>
        /// <typeparam name="InnerActListType">The inner list type of the REST API, a IList of InnerActType</typeparam>
        /// <typeparam name="ActReturnType">The actual link will return this type of object, where this is not equal to InnerActType
        /// a delegate to translate between the types is required via 'getInnerActType'</typeparam>
        /// <param name="linkName">Friendly link name for messages</param>
        /// <param name="quaberiaObjects">List of parent object to search for links</param>
        /// <param name="quaberiaApi">The child object instance to manipulate</param>
        /// <param name="currentLinksDelegate">Delegate function to return results of existing links</param>
        /// <param name="getInnerActType">The delegate function to get the 'InnerActType' from 'ActReturnType'</param>
        /// <returns>Returns a list of newly instantiated links</returns>
        protected List<Guid> UpdateAndRetrieveNewLinks<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType, ActReturnType, ActReturnListType>(
            string linkName, 
            List<BaseActObject> quaberiaObjects, 
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaApi, 
            Func<ActReturnListType> currentLinksDelegate,
            Func<ActReturnType, InnerActType> getInnerActType)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerQuaberiaLookupType : Link, new()
            where InnerActListType : System.Collections.IList
            where ActReturnListType : System.Collections.IList
        {
            // Create a list of guids that link off this instance of the API
            var linkGuids = new List<Guid>();

            // Create a list of add already linked guids that dont need to be updated
            var linkGuidsExcludeUpdate = new List<Guid>();

            // We have links to process
            if (quaberiaObjects != null && quaberiaObjects.Count > 0)
            {
                // Get the current links from ACT! , we need to reconcile current links against proposed list
                ActReturnListType currentModels = currentLinksDelegate.Invoke();

                // Get links read only they should not clear existing links
                System.Collections.IEnumerator linkEnumerator = currentModels.GetEnumerator();

                // The existing links are collected first. A record already linked is left out of
                // the result, so the caller only adds links that are new.
                while (linkEnumerator.MoveNext())
                {
                    InnerActType actType = default(InnerActType);

                    // When the list returns another object type, the delegate turns each item into
                    // the inner ACT! type before its id is read.
                    if (getInnerActType != null)
                        actType = getInnerActType.Invoke((ActReturnType)linkEnumerator.Current);
                    else
                        actType = (InnerActType)(object)linkEnumerator.Current;

                    // Resolve to a Guid
                    Guid instanceId = quaberiaApi.GetIdFromActType(actType);

                    if (!linkGuids.Contains(instanceId))
                        // Add to the list as a currently linked
                        linkGuids.Add(instanceId);
                }

                // Iterate through the list of BaseActObjects, these will/should be Link objects
                foreach (BaseActObject linkObject in quaberiaObjects)
                {
                    // Get a link
                    Link currentLink = linkObject.AsLink();

                    if (currentLink != null)
                    {
                        InnerActType actType = default(InnerActType);
                        Guid foundGuid = Guid.Empty;

                        // A NameLink is resolved only by name through the searchable API and is
                        // never created or updated. Other links go through the general lookup and
                        // are then upserted below.
                        if (quaberiaApi is QuaberiaActApiSearchableBase<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType> &&
                            currentLink is NameLink)
                        {
                            // Perform a lookup
                            NameLink nl = (NameLink)currentLink;
                            actType = ((QuaberiaActApiSearchableBase<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType>)quaberiaApi).LookupActType(nl);
                        }
                        else
                        {
                            // Perform a custom lookup
                            TruthRecord truthRecord = null;
                            actType = quaberiaApi.LookupActType(linkObject, out foundGuid, out truthRecord);
                            if (actType == null)
                                foundGuid = Guid.Empty;
                        }

                        if (actType != null)
                        {
                            // Found a link with the supplied information already existing in ACT! - add to a list of a know exclude 
                            // updates on these list items - but do add them to the link list 
                            foundGuid = quaberiaApi.GetIdFromActType(actType);
                            // Guids that are empty, already linked, or already collected are not
                            // added, so the result has no duplicates.
                            if (foundGuid != Guid.Empty && !linkGuids.Contains(foundGuid) && !linkGuidsExcludeUpdate.Contains(foundGuid))
                                linkGuidsExcludeUpdate.Add(foundGuid);
                        }

                        // A NameLink that matches nothing only gets a warning. No record is
                        // created for it.
                        if (actType == null && linkObject is NameLink)
                        {
                            // Name links must exist!
                            linkObject.Messages.Add(new Message() { Type = Message.MessageType.Warning, Description = $"Failed to find a matching {linkName} in ACT! based on the provided lookup information" });
                        }

                        // This upsert writes the link object's data to ACT! even when a record was
                        // found above. When the lookup found nothing, the id of the newly created
                        // record is added to the new links.
                        if (!(linkObject is NameLink))
                        {
                            // Do an upsert only if the object is not a NameLink
                            actType = quaberiaApi.SetActTypeFromQuaberiaType((InnerQuaberiaType)(object)linkObject);

                            // foundGuid is still empty only when the earlier lookup found nothing.
                            // Found records were already handled above.
                            if (actType != null && foundGuid == Guid.Empty)
                            {
                                foundGuid = quaberiaApi.GetIdFromActType(actType);
                                if (!linkGuids.Contains(foundGuid) && !linkGuidsExcludeUpdate.Contains(foundGuid))
                                    linkGuidsExcludeUpdate.Add(foundGuid);
                            }
                        }
                    }
                }
            }

            // Our return result doesnt include any existing guids
            return linkGuidsExcludeUpdate;
        }

        /// <summary>
        /// Function for assigning types where there is a one to many relationship
        /// </summary>
        /// <typeparam name="AssignFromQuaberiaType">Assign from Quaberia Type</typeparam>
        /// <typeparam name="AssignFromActType">Assign from object type in the ACT! model</typeparam>
        /// <typeparam name="AssignFromActListType">Assign from object type in the ACT! model - IList inherited</typeparam>
        /// <param name="assignFromQuaberiaApi">The inner API object to work against</param>
        /// <param name="assignFromGuids">The inner API Guids to resolve the corresponding ACT! object</param>
        /// <param name="assignToGuids">The outer Guids to assign</param>
        /// <param name="getActAssignedTypes">Function to return an instance of ActListType</param>
        /// <param name="setActAssignedTypes">Function to set an instance of ActListType</param>
        /// <param name="getActTypesToAssign">Function to get the Act types for Guids supplied</param>
        private void AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(
            QuaberiaActApiBase<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType> assignFromQuaberiaApi,
            List<Guid> assignFromGuids,
            List<Guid> assignToGuids,
            Func<AssignFromActType, ActListType> getActAssignedTypes,
            Action<AssignFromActType, ActListType> setActAssignedTypes,
            Func<Guid[], ActListType> getActTypesToAssign)
            where AssignFromActListType : System.Collections.IList
            where AssignFromQuaberiaType : BaseActObject, new()
        {
            // Get the fields in the 'from' class where we can assign
            foreach (Guid assignFromId in assignFromGuids)
            {
                // The "from" record is saved only when at least one new id was added, so running
                // the same assignment twice writes nothing the second time.
                bool updated = false;

                // Resolve to an act type
                AssignFromActType assignFrom = assignFromQuaberiaApi.GetActTypeById(assignFromId);

                // Guids that no longer resolve to an ACT! record are skipped without any message.
                if (assignFrom != null)
                {
                    // Get the contacts from the appointment
                    List<Guid> existingTypeIds = GetIdListFromActListType(getActAssignedTypes(assignFrom));

                    foreach (Guid idToAdd in assignToGuids)
                    {
                        // Do not add duplicates to the collection
                        if (!existingTypeIds.Contains(idToAdd))
                        {
                            existingTypeIds.Add(idToAdd);
                            updated = true;
                        }
                    }

                    if (updated)
                    {
                        // Assign the contacts
                        setActAssignedTypes(assignFrom, getActTypesToAssign(existingTypeIds.ToArray()));

                        // Update the type being assigned TO
                        assignFromQuaberiaApi.UpdateActType(assignFrom);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns types with a single assign to id
        /// </summary>
        /// <typeparam name="AssignFromQuaberiaType">Assign from Quaberia Type</typeparam>
        /// <typeparam name="AssignFromActType">Assign from object type in the ACT! model</typeparam>
        /// <typeparam name="AssignFromActListType">Assign from object type in the ACT! model - IList inherited</typeparam>
        /// <param name="assignFromQuaberiaApi">The inner API object to work against</param>
        /// <param name="assignFromGuids">The inner API Guids to resolve the corresponding ACT! object</param>
        /// <param name="assignToGuids">The outer Guid to assign</param>
        /// <param name="getActAssignedTypes">Function to return an instance of ActListType</param>
        /// <param name="setActAssignedTypes">Function to set an instance of ActListType</param>
        /// <param name="getActTypesToAssign">Function to get the Act types for Guids supplied</param>
        protected void AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(
            QuaberiaActApiBase<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType> assignFromQuaberiaApi,
            List<Guid> assignFromGuids,
            Guid assignToGuid,
            Func<AssignFromActType, ActListType> getActAssignedTypes,
            Action<AssignFromActType, ActListType> setActAssignedTypes,
            Func<Guid[], ActListType> getActTypesToAssign)
            where AssignFromActListType : System.Collections.IList
            where AssignFromQuaberiaType : BaseActObject, new()
        {
            // A single target is wrapped in a list so the one-to-many implementation handles all
            // cases.
            var assignToList = new List<Guid>();
            assignToList.Add(assignToGuid);

            AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(assignFromQuaberiaApi, assignFromGuids, assignToList, getActAssignedTypes, setActAssignedTypes, getActTypesToAssign);
        }

        /// <summary>
        /// Assigns types with a single assign from guid
        /// </summary>
        /// <typeparam name="AssignFromQuaberiaType">Assign from Quaberia Type</typeparam>
        /// <typeparam name="AssignFromActType">Assign from object type in the ACT! model</typeparam>
        /// <typeparam name="AssignFromActListType">Assign from object type in the ACT! model - IList inherited</typeparam>
        /// <param name="assignFromQuaberiaApi">The inner API object to work against</param>
        /// <param name="assignFromGuid">The inner API Guids to resolve the corresponding ACT! object</param>
        /// <param name="assignToGuids">The outer Guids to assign</param>
        /// <param name="getActAssignedTypes">Function to return an instance of ActListType</param>
        /// <param name="setActAssignedTypes">Function to set an instance of ActListType</param>
        /// <param name="getActTypesToAssign">Function to get the Act types for Guids supplied</param>
        public void AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(
            QuaberiaActApiBase<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType> assignFromQuaberiaApi,
            Guid actEntityGuid,
            List<Guid> contactsToKeep,
            Func<AssignFromActType, ActListType> getContactsFromEntity,
            Action<AssignFromActType, ActListType> setContactOnEntity,
            Func<Guid[], ActListType> contactLookup)
            where AssignFromActListType : System.Collections.IList
            where AssignFromQuaberiaType : BaseActObject, new()
        {
            // A single source is wrapped in a list for the same one-to-many implementation.
            var assignFromList = new List<Guid>();
            assignFromList.Add(actEntityGuid);

            AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(assignFromQuaberiaApi, assignFromList, contactsToKeep, getContactsFromEntity, setContactOnEntity, contactLookup);
        }

        /// <summary>
        /// Function for assigning types where there is a one to many relationship
        /// </summary>
        /// <typeparam name="AssignFromQuaberiaType">Assign from Quaberia Type</typeparam>
        /// <typeparam name="AssignFromActType">Assign from object type in the ACT! model</typeparam>
        /// <typeparam name="AssignFromActListType">Assign from object type in the ACT! model - IList inherited</typeparam>
        /// <param name="assignFromQuaberiaApi">The inner API object to work against</param>
        /// <param name="assignFromGuid">The inner API Guid to resolve the corresponding ACT! object</param>
        /// <param name="assignToGuid">The outer Guid to resolve the corresponding ACT! object</param>
        /// <param name="getActAssignedTypes">Function to return an instance of ActListType</param>
        /// <param name="setActAssignedTypes">Function to set an instance of ActListType</param>
        private void AssignType<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType>(
            QuaberiaActApiBase<AssignFromQuaberiaType, AssignFromActType, AssignFromActListType> assignFromQuaberiaApi, 
            Guid assignFromGuid, 
            Guid assignToGuid,
            Func<AssignFromActType, ActListType> getActAssignedTypes,
            Action<AssignFromActType, ActListType> setActAssignedTypes,
            Func<Guid[], ActListType> getActTypesToAssign)
            where AssignFromActListType : System.Collections.IList
            where AssignFromQuaberiaType : BaseActObject, new()
        {
            var assignFromGuids = new List<Guid>();
            assignFromGuids.Add(assignFromGuid);

            var assignToGuids = new List<Guid>();
            assignToGuids.Add(assignToGuid);

            AssignType(assignFromQuaberiaApi, assignFromGuids, assignToGuids, getActAssignedTypes, setActAssignedTypes, getActTypesToAssign);
        }

        /// <summary>
        /// Retrieves the Quaberia aggregate types from the corresponding act! aggregate types
        /// Returns the list of Quaberia Links for aggregation
        /// </summary>
        /// <typeparam name="InnerQuaberiaType">Link Quaberia type</typeparam>
        /// <param name="quaberiaListToPopulate">List of itnernal links to popoulate</param>
        /// <param name="externalContacts">External records to link from</param>
        protected void RetrieveQuaberiaLinksFromActLinks<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType, ActReturnListType>(List<BaseActObject> quaberiaLinks, 
            QuaberiaActApiBase<InnerQuaberiaType, InnerActType, InnerActListType> quaberiaLinksRepo, 
            Func<ActReturnListType> GetActLinks, LinkedExportTypeEnum LinkExportSetting)
            where InnerQuaberiaType : BaseActObject, new()
            where InnerQuaberiaLookupType : Link, new()
            where InnerActListType : System.Collections.IList
            where ActReturnListType : System.Collections.IList
        {
            // DisableLink works as a re-entrancy guard. While one record's links are being
            // exported, exporting a linked record can lead back into this method through
            // GetQuaberiaTypeFromActType. The guard stops that inner call, so links are followed
            // only one level deep and cycles between records cannot recurse without end.
            if (!DisableLink && LinkExportSetting != LinkedExportTypeEnum.None)
            {
                // A null list is replaced only locally. The caller does not see the new list,
                // because the parameter is passed by value.
                if (quaberiaLinks == null)
                    quaberiaLinks = new List<BaseActObject>();

                // The flag is set before the links are read, so that any nested export started
                // below sees it. It is cleared at the end of this method. An exception thrown
                // between here and the reset would leave linking off for the rest of this
                // instance's life.
                DisableLink = true;

                ActReturnListType linkList = GetActLinks.Invoke();

                if(linkList != null)
                {
                    System.Collections.IEnumerator listEnumerator = linkList.GetEnumerator();
                    while (listEnumerator.MoveNext())
                    {
                        InnerActType actType = (InnerActType)listEnumerator.Current;

                        // Track the last modified date/time before executing export, this is indirect recursion only
                        UpdateWorkingLastModifiedDateTime(quaberiaLinksRepo.GetLastModifiedDateFromActType(actType));


                        // Export the link only
                        if (LinkExportSetting == LinkedExportTypeEnum.LinksOnly)
                        {
                            // LinksOnly sends just a reference, made of the ACT! Guid and the
                            // mapped outside id, without exporting the linked record's fields. The
                            // outside id is empty when no mapping exists.
                            Link link = (Link)Activator.CreateInstance<InnerQuaberiaLookupType>();
                            link.UniqueId = quaberiaLinksRepo.GetIdFromActType(actType).ToString();
                            link.Id = quaberiaLinksRepo.GetExternalId(link.UniqueId);

                            // A name link also carries the record's name, so the outside system
                            // can match by name when no id mapping exists.
                            if (quaberiaLinksRepo is QuaberiaActApiSearchableBase<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType> && link is NameLink)
                            {
                                // Map the Name From Act
                                NameLink nameLink = (NameLink)link;
                                var searchableApi = (QuaberiaActApiSearchableBase<InnerQuaberiaType, InnerQuaberiaLookupType, InnerActType, InnerActListType>)quaberiaLinksRepo;
                                ((NameLink)link).Name = searchableApi.GetNameFromActType(actType);
                                actType = searchableApi.LookupActType(nameLink);
                            }

                            quaberiaLinks.Add(link);
                        }
                        else
                        {
                            // Full export goes through the normal export path. This means records
                            // skipped as unchanged or already mapped come back null and are left
                            // out of the list.
                            var quaberiaType = quaberiaLinksRepo.GetQuaberiaTypeFromActType(actType);

                            if (quaberiaType != null)
                            {
                                quaberiaLinks.Add(quaberiaType);
                            }
                        }

                       
                    }
                }

                // Linking is enabled again only after every link of this record has been
                // processed.
                DisableLink = false;
            }
        }

        /// <summary>
        /// Updates the working last modified date time, this is used with selective export
        /// where new data is only exported, however we need to account for linked data which
        /// whilst has not been exported on the primary record has been exported later to update the
        /// last modified date and time
        /// </summary>
        /// <param name="exportedDateTime"></param>
        private void UpdateWorkingLastModifiedDateTime(DateTime exportedDateTime)
        {
            // The working date only ever moves forward. Each accepted modified date is stored one
            // second later, so the next export's "modified after" filter leaves out records
            // already sent at that exact time. For example, a record changed at 10:00:00 moves the
            // working date to 10:00:01. Later, older dates leave it unchanged.
            if (exportedDateTime >= _workingLastDateTimeModified)
                _workingLastDateTimeModified = exportedDateTime.AddSeconds(1); // +ve 1 second
        }

        /// <summary>
        /// Converts an RTF text box input to plain text
        /// </summary>
        /// <param name="richText">RTF input</param>
        /// <returns>Plain text output</returns>
        protected string GetPlainText(string richText)
        {
            string plainText = richText;

            // The RichTextBox is created on first use and reused after that. It is a Windows Forms
            // control, so this should be called on a thread that can host one.
            if (rtfConverter == null)
                rtfConverter = new System.Windows.Forms.RichTextBox();

            // Check the RTF is really RTF
            if (!string.IsNullOrEmpty(richText))
            {
                try
                {
                    // Only text starting with the RTF header is converted. Plain text, null and
                    // empty strings are returned unchanged.
                    if (richText.StartsWith("{\\rtf1"))
                    {
                        rtfConverter.Rtf = richText;
                        plainText = rtfConverter.Text;
                    }
                    else
                        plainText = richText;
                }
                catch
                {
                    // Dont sweat it...
                    plainText = richText;
                }
            }

            return plainText;
        }

        /// <summary>
        /// External accessor to retrieve the external Id by looking up the truth table against the corresponding
        /// Id in ACT! model, this could be the external Guid or an alternative external identifier such as
        /// a license number
        /// </summary>
        /// <param name="internalId">The internally resolved truth record ID</param>
        /// <returns>The external API identifier Id</returns>
        public string GetExternalId(string internalId)
        {
            // Returns an empty string, never null, when no mapping exists. Callers cannot tell
            // this apart from a mapping whose outside id is empty.
            string partnerAPITypeId = string.Empty;

            TruthRecord truthRecord = this.GetTruthRecordByInternalId(internalId);

            if (truthRecord != null)
                partnerAPITypeId = truthRecord.ExternalId;

            return partnerAPITypeId;
        }

        /// <summary>
        /// External accessor to retrieve the ACT! API internal Guid by Id by looking up the truth table against the corresponding
        /// Id in the other (external) API, this could be the external Guid or an alternative external identifier such as
        /// a license number
        /// </summary>
        /// <param name="externalId">The external API identifier Id</param>
        /// <returns>The internal Id of the object in ACT!</returns>
        public string GetUniqueId(string externalId)
        {
            // Returns an empty string when the outside id is not mapped in the active workflow.
            string actAPITypeId = string.Empty;

            TruthRecord truthRecord = this.GetTruthRecordByExternalId(externalId);

            if (truthRecord != null)
                actAPITypeId = truthRecord.InternalId;

            return actAPITypeId;
        }

        /// <summary>
        /// Retrieves the truth records based on external API Id
        /// </summary>
        /// <param name="externalId"></param>
        /// <returns></returns>
        protected TruthRecord GetTruthRecordByExternalId(string externalId)
        {
            // Forward this on using internal virutal method where a QuaberiaType is associated with the truth connection
            return this.GetTruthRecordByInternalIdOrExternalId(null, externalId);
        }

        /// <summary>
        /// Reads the truth records based on the internal API Id
        /// </summary>
        /// <returns></returns>
        protected TruthRecord GetTruthRecordByInternalId(string internalId)
        {
            // Forward this on using internal virutal method where a QuaberiaType is associated with the truth connection
            return GetTruthRecordByInternalIdOrExternalId(internalId, null);
        }

        /// <summary>
        /// Allows an overriden derived class to retrieve truth records based on
        /// truth connection type i.e association of the ISearcahable API object
        /// </summary>
        /// <param name="internalId">The internal ACT API Id, (this is a guid usually)</param>
        /// <param name="externalId">The external API Id, (this could be another API Id)</param>
        /// <returns>The truth record or null if it does not exist</returns>
        protected virtual TruthRecord GetTruthRecordByInternalIdOrExternalId(string internalId, string externalId)
        {
            // Truth records are scoped by the full name of the Quaberia type and by the active
            // workflow. The same ACT! id can therefore map to different outside ids for each type
            // or workflow.
            return this.GetTruthRecordFromActiveWorkflow(internalId, externalId, typeof(QuaberiaType).FullName);
        }

        /// <summary>
        /// Retrieves the truth records based on either internal or external Id, filtered
        /// by the active workflow
        /// </summary>
        /// <param name="internalId">Act Id</param>
        /// <param name="externalId">Partner API Id</param>
        /// <param name="typeName">Underlying type name</param>
        /// <returns>The truth record</returns>
        private TruthRecord GetTruthRecordFromActiveWorkflow(string internalId, string externalId, string typeName)
        {
            // Either id may be null. Passing only one of them gives a lookup by that id.
            return this._truth.GetTruthRecord(null, internalId, externalId, typeName, null, null, this._activeWorkflowId);
        }

        /// <summary>
        /// Updates an existing truth record
        /// </summary>
        /// <param name="truthRecord"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        protected bool UpdateTruthRecord(ref TruthRecord truthRecord, QuaberiaType instance)
        {
            // Only the record's id is passed. The instance is not used, so the stored hash or
            // object is not refreshed from it here.
            return this._truth.UpdateTruthRecord(ref truthRecord, truthRecord.Id.ToString(), null, null, null, null, null, null);
        }

        /// <summary>
        /// Updates an existing truth record
        /// </summary>
        /// <param name="truthUpdate"></param>
        /// <returns></returns>
        private bool UpdateTruthRecord(ref TruthRecord truthUpdate)
        {
            return this._truth.UpdateTruthRecord(ref truthUpdate, truthUpdate.Id.ToString(), null, null, null, null, null, null);
        }

        /// <summary>
        ///Inserts a new truth record
        /// </summary>
        /// <param name="truthRecord"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        protected bool InsertTruthRecord(string internalId, string externalId, QuaberiaType instance)
        {
            TruthRecord truthRecord = new TruthRecord();
            
            // The instance is stored with the mapping. This is the object that a later
            // QuaberiaModified export compares by hash.
            truthRecord.ObjectInstance = instance;
            // The profile is the active workflow, which matches the scope used by the lookups
            // above.
            truthRecord.Profile = this._activeWorkflowId;
            truthRecord.InternalId = internalId;
            truthRecord.ExternalId = externalId;

            return this._truth.InsertTruth(ref truthRecord);
        }

        /// <summary>
        ///Inserts a new truth record
        /// </summary>
        /// <param name="truthRecord"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        private bool InsertTruthRecord(string internalId, string externalId, object instance)
        {
            TruthRecord truthRecord = new TruthRecord();

            truthRecord.ObjectInstance = instance;
            truthRecord.Profile = this._activeWorkflowId;
            truthRecord.InternalId = internalId;
            truthRecord.ExternalId = externalId;

            return this._truth.InsertTruth(ref truthRecord);
        }
        #endregion
    }
}
