/*
 * Converts between Act records and Quaberia link objects on top of the filterable API base, and
 * adds lookup by name. GetQuaberiaLookupType turns a record into a link carrying its id, its
 * external id and, for name links, a name supplied by the subclass. LookupActType tries the
 * inherited id-based lookup first. If that finds nothing, it falls back to an equality search on
 * the configured name column, then writes the found record's id back into the link.
 */
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Lookups;
using System;
using System.Collections.Generic;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    public abstract class QuaberiaActApiSearchableBase<QuaberiaType, QuaberiaLookupType, ActType, ActListType> : QuaberiaActApiFilterableBase<QuaberiaType, ActType, ActListType>
        where QuaberiaType : BaseActObject, new()
        where QuaberiaLookupType : Link, new()
        where ActListType : System.Collections.IList
    {
        protected string _fullyQualifiedNameColumn;

        public QuaberiaActApiSearchableBase(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, DBFieldDescriptor[] dbFields,
            ExportSetting exportSetting, string idFieldName, string editDateFieldName, string fullyQualifiedNameColumn)
            : base(actFramework, log, truth, activeWorkflowId, dbFields, exportSetting, idFieldName, editDateFieldName)
        {
            _fullyQualifiedNameColumn = fullyQualifiedNameColumn;
        }

        public QuaberiaLookupType GetQuaberiaLookupType(ActType actType)
        {
            QuaberiaLookupType quaberiaLink = new QuaberiaLookupType();

            quaberiaLink.UniqueId = GetIdFromActType(actType).ToString();
            // The external id is derived from the UniqueId set just above, so these two
            // assignments must stay in this order.
            quaberiaLink.Id = GetExternalId(quaberiaLink.UniqueId);

            // Only NameLink subclasses receive a name; other Link types carry ids alone.
            NameLink nameLink = quaberiaLink as NameLink;
            if (nameLink != null)
            {
                nameLink.Name = GetNameFromActType(actType);
            }

            return (QuaberiaLookupType)quaberiaLink;
        }

        public abstract string GetNameFromActType(ActType actType);

        internal ActType LookupActType(NameLink quaberiaLink)
        {
            Guid id;
            TruthRecord truthRecord = null;

            ActType result = LookupActType(quaberiaLink, out id, out truthRecord);

            // The name search runs only when the id lookup returned null and the link has a
            // non-empty name.
            if (result == null && !string.IsNullOrEmpty(quaberiaLink.Name))
                result = GetActTypeByName(quaberiaLink.Name);

            // Keeps the link's UniqueId in step with the record actually found, including one
            // matched by name.
            if (result != null)
                quaberiaLink.UniqueId = GetIdFromActType(result).ToString();

            return result;
        }

        public ActType GetActTypeByName(string name)
        {
            ActType result = default(ActType);

            CriteriaColumn nameColumn = _actFramework.Lookups.GetCriteriaColumn(_fullyQualifiedNameColumn, true);
            Criteria[] criteria = new Criteria[] { new Criteria(0, 0, 0, nameColumn, OperatorEnum.OPR_EQ, name) };

            ActListType actListType = GetActListTypeFromCriteria(criteria);

            // A null list leaves the default value, and when several records share the name, only
            // the first is returned.
            if (actListType != null)
                result = GetFirstInActListType(actListType);

            return result;
        }
    }
}
