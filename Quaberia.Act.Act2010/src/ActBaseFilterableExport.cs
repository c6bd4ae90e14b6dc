/*
 * Adds a filter file to exports: records are fetched through the filterable API using that file,
 * and derived tasks can read list-valued custom field settings.
 */
using Act.Framework.Lookups;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Objects;
using Quaberia.Core.Objects;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    public abstract class ActBaseFilterableExport<QuaberiaActType, QuaberiaActLookupType, ActType, ActListType> : ActBaseExport<QuaberiaActType, ActType, ActListType>
        where QuaberiaActType : BaseActObject, new()
        where ActListType : IList
    {
        #region Public Properties
        [Category("Task Settings")]
        [DisplayName("Filter File")]
        [Description("The file path to the ACT! filter file to use when exporting records.")]
        public QuaberiaObject FilterFile { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The general defaults for all ACT! export tasks.
        /// </summary>
        public ActBaseFilterableExport(string rootElementName) : base(rootElementName)
        {
            FilterFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Requires InstantiateApi to return a QuaberiaActApiFilterableBase, because any other type
        /// makes this cast throw. The file path comes from converting FilterFile to string.
        /// </summary>
        protected override ActListType GetActRecords(QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> quaberiaActApi)
        {
            return ((QuaberiaActApiFilterableBase<QuaberiaActType, ActType, ActListType>)quaberiaActApi).GetActRecords(null, null, (string)FilterFile);
        }

        /// <summary>
        /// Converts the setting to a list of field names. If the conversion throws, a warning is
        /// logged when a log is set and an empty list is returned, so the export continues without
        /// custom fields.
        /// </summary>
        protected List<string> GetCustomFields(QuaberiaObject customFieldsQuaberiaObject)
        {
            List<string> returnValue = new List<string>();

            try
            {
                returnValue = (List<string>)customFieldsQuaberiaObject;
            }
            catch
            {
                if (_log != null)
                {
                    _log.Warning($"The custom field value you have provided for task '{ Name }' is invalid, no custom fields will be exported.");
                }
            }

            return returnValue;
        }
        #endregion
    }
}
