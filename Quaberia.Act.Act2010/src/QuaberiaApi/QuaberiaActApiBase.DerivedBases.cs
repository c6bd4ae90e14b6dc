/*
 * Three abstract bases layered over QuaberiaActApiBase for fetching Act records. The filterable
 * base builds one criteria list from three sources: the caller's criteria, an optional lookup
 * filter file, and an edit-date lower bound taken from the export setting. It then chooses one of
 * the subclass's fetch methods according to whether ids and criteria are present. When both are
 * supplied, it narrows the criteria result to the requested ids. Linked-record lookups reuse this
 * path through ids gathered from the linked object's records.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Common;
using Quaberia.Core.Interfaces;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// Adds a parameterless GetActRecords that subclasses must implement; the constructor only
    /// forwards its arguments.
    /// </summary>
    public abstract class QuaberiaActApiExportableBase<QuaberiaType, ActType, ActListType> : QuaberiaActApiBase<QuaberiaType, ActType, ActListType> where QuaberiaType : BaseActObject, new() where ActListType : System.Collections.IList
    {
        public abstract ActListType GetActRecords();

        public QuaberiaActApiExportableBase(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, DBFieldDescriptor[] dbFields, ExportSetting exportSetting) :
            base(actFramework, log, truth, activeWorkflowId, dbFields, exportSetting)
        { }
    }

    public abstract class QuaberiaActApiFilterableBase<QuaberiaType, ActType, ActListType> : QuaberiaActApiExportableBase<QuaberiaType, ActType, ActListType> where QuaberiaType : BaseActObject, new() where ActListType : System.Collections.IList
    {
        #region Variables

        string _idFieldName;
        /// <summary>
        /// Column name handed to GetCriteriaColumn to build the modified-since condition.
        /// </summary>
        string _editDateFieldName;

        #endregion

        #region Abstract Methods

        protected abstract ActListType GetActListType();
        protected abstract ActListType GetActListTypeById(Guid[] ids);
        protected abstract ActListType GetActListTypeFromCriteria(Criteria[] criteria);
        protected abstract ActListType GetAllRecordsForLinkedObject(ISupportDataExchangeEntity linkedRecord);

        #endregion

        #region Constructors

        public QuaberiaActApiFilterableBase(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, DBFieldDescriptor[] dbFields, ExportSetting exportSetting, string idFieldName, string editDateFieldName) :
            base(actFramework, log, truth, activeWorkflowId, dbFields, exportSetting)
        {
            _idFieldName = idFieldName;
            _editDateFieldName = editDateFieldName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the default value (null for a reference list type) when no branch applies or the
        /// id intersection is empty.
        /// </summary>
        public ActListType GetActRecords(Guid[] ids, List<Criteria> criteria, string filterFile = null)
        {
            ActListType retVal = default(ActListType);

            if (criteria == null)
            {
                criteria = new List<Criteria>();
            }

            // A blank path or a path to a missing file adds no criteria and raises no error.
            if ((!string.IsNullOrEmpty(filterFile)) && System.IO.File.Exists(filterFile))
            {
                criteria.AddRange(_actFramework.Lookups.LoadLookupCriteria(filterFile));
            }

            if (_exportSetting.ExportType != ExportTypeEnum.All)
            {
                if (criteria != null && criteria.Count > 0)
                {
                    // Joins the current last criterion to the date condition appended next with
                    // And, so the date bound narrows the whole set.
                    criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.And;
                }

                CriteriaColumn column = _actFramework.Lookups.GetCriteriaColumn(_editDateFieldName, true);

                // The setting's timestamp is converted to UTC and written as text without an
                // offset.
                criteria.Add(new Criteria(LogicalOperator.And, 0, 0, column, OperatorEnum.IsGreaterThanOrEqual, TimeZoneInfo.ConvertTimeToUtc(_exportSetting.DateTimeModified).ToString("yyyy-MM-ddTHH:mm:ss")));
            }

            if (criteria != null && criteria.Count > 0)
            {
                // The final criterion has no successor, so its operator is cleared; this also
                // overwrites the And given to a freshly added date criterion.
                criteria[criteria.Count - 1].LogicalOperator = LogicalOperator.None;
            }

            // ids null with no criteria fetches everything, non-empty ids alone fetch by id, and
            // any criteria fetch by criteria; a non-null empty ids array with no criteria matches
            // no branch.
            if (ids == null && criteria.Count == 0)
            {
                retVal = GetActListType();
            }
            else if (ids != null && ids.Length > 0 && criteria.Count == 0)
            {
                retVal = GetActListTypeById(ids);
            }
            else if (criteria.Count > 0)
            {
                retVal = GetActListTypeFromCriteria(criteria.ToArray());
            }

            // Intersects the criteria result with the requested ids. For example, ids {A,B} with a
            // criteria result of {B,C} refetch only {B}; with ids {A} nothing matches and the
            // default is returned.
            if (!(ids == null) && criteria.Count > 0)
            {
                if (ids.Length == 0)
                {
                    retVal = default(ActListType);
                }
                else
                {
                    List<Guid> idList = new List<Guid>(ids);
                    List<Guid> filteredIdList = new List<Guid>();

                    System.Collections.Generic.IEnumerator<ActType> actGeneric;

                    // The cast throws InvalidCastException if the list's enumerator does not
                    // implement IEnumerator<ActType>.
                    actGeneric = (IEnumerator<ActType>)retVal.GetEnumerator();

                    while (actGeneric.MoveNext())
                    {
                        Guid id;

                        id = GetIdFromActType(actGeneric.Current);

                        if (idList.Contains(id))
                        {
                            filteredIdList.Add(id);
                        }
                    }

                    if (filteredIdList.Count > 0)
                    {
                        retVal = GetActListTypeById(filteredIdList.ToArray());
                    }
                    else
                    {
                        retVal = default(ActListType);
                    }

                    filteredIdList = null;
                    idList = null;
                }
            }

            return retVal;
        }

        public override ActListType GetActRecords()
        {
            // Calls the main overload with no ids and no criteria; with a non-All export type this
            // still applies the date bound.
            return GetActRecords(null, null);
        }

        public override ActListType GetActRecords(ISupportDataExchangeEntity linkedRecord)
        {
            // When the linked object yields no ids, the method returns the default without running
            // a query.
            List<Guid> ids = GetIdListFromActListType(GetAllRecordsForLinkedObject(linkedRecord));

            if (ids != null && ids.Count > 0)
            {
                return GetActRecords(ids.ToArray(), null);
            }
            else
            {
                return default(ActListType);
            }
        }

        #endregion
    }

    /// <summary>
    /// Only forwards its constructor arguments to QuaberiaActApiBase.
    /// </summary>
    public abstract class QuaberiaActApiLinkableBase<QuaberiaType, ActType, ActListType> : QuaberiaActApiBase<QuaberiaType, ActType, ActListType> where QuaberiaType : BaseActObject, new() where ActListType : System.Collections.IList
    {
        #region Constructors

        public QuaberiaActApiLinkableBase(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, DBFieldDescriptor[] dbFields, ExportSetting exportSetting) :
            base(actFramework, log, truth, activeWorkflowId, dbFields, exportSetting)
        {
        }

        #endregion
    }
}
