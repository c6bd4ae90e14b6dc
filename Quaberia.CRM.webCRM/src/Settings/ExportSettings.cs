/*
 * Holds the user-editable options for webCRM export tasks: which records to export, and how to
 * pick each organisation's main person. The ComponentModel attributes group, name and describe
 * each property for display and editing. Both classes override ToString so a collapsed setting
 * shows as one readable line. ExportSettings.ExportDate is the incremental bookmark: the export
 * base reads it before a run and writes it back after a run that is not cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.webCRM.Settings
{
    [Serializable]
    public class ExportSettings
    {
        [Category("Export Settings")]
        [DisplayName("Export Type")]
        [Description("Choose All for every record in webCRM, New for only newly created records since the last run or Modified for new and changed records. ")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Held in local time. The export base converts it to UTC for the query, then stores the
        /// newest record timestamp back here in local time.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Date")]
        [Description("If New or Modified export type is used this date will be used to filter records, and updated automatically when the task runs.")]
        public DateTime ExportDate { get; set; }

        /// <summary>
        /// Extra filters added after the date filter. Entries with a null FieldName or Value are
        /// skipped, and field names get the table name prefixed when they lack it.
        /// </summary>
        [NotifyParentProperty(true)]
        [Category("Export Settings")]
        [DisplayName("Where Clauses")]
        [Description("Allows you to set filters to limit the data that is being exported.")]
        [TypeConverter(typeof(WhereListConverter))]
        public List<Where> Where { get; set; }

        /// <summary>
        /// Defaults to an incremental Modified export starting from the moment of construction,
        /// with an empty filter list so Where is never null.
        /// </summary>
        public ExportSettings()
        {
            ExportType = ExportTypeEnum.Modified;
            ExportDate = DateTime.Now;
            Where = new List<Where>();
        }

        /// <summary>
        /// The summary depends only on ExportType. A value outside the three handled cases leaves
        /// the text empty.
        /// </summary>
        public override string ToString()
        {
            string text = string.Empty;
            switch (ExportType)
            {
                case ExportTypeEnum.All:
                    {
                        text = "Exporting all records";
                        break;
                    }
                case ExportTypeEnum.Modified:
                    {
                        text = string.Format("Exporting modified records with an updated date greater than {0}", ExportDate);
                        break;
                    }
                case ExportTypeEnum.New:
                    {
                        text = string.Format("Exporting new records with a created date greater than {0}", ExportDate);
                        break;
                    }
            }

            return text;
        }
    }

    /// <summary>
    /// Options for exporting each organisation's main person, shown as a match of FilterField
    /// against FilterValue.
    /// </summary>
    [Serializable]
    public class ExportMainPersonSettings
    {
        [Category("Export Settings")]
        [DisplayName("Export Main Person")]
        [Description("Set to true to export the main person for each organisation.")]
        public bool ExportMainPerson { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filter Field")]
        [Description("Enter the field to use to search for the main contact.")]
        public Quaberia.Core.Objects.QuaberiaObject FilterField { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filter Value")]
        [Description("Enter the value to use to search for the mainc ontact.")]
        public Core.Objects.QuaberiaObject FilterValue { get; set; }

        public ExportMainPersonSettings()
        {
            ExportMainPerson = true;
            // By default the static field name CheckMark7 is matched against the static value
            // "true".
            FilterField = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue, "CheckMark7");
            FilterValue = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue, "true");
        }

        /// <summary>
        /// Returns the fixed not-exporting text unless ExportMainPerson is set. In that case both
        /// filter objects are formatted through their own ToString.
        /// </summary>
        public override string ToString()
        {
            string retVal = "Not exporting main person";

            if (ExportMainPerson)
            {
                retVal = string.Format("Exporting main person where {0} = {1}", FilterField, FilterValue);
            }

            return retVal;
        }
    }
}
