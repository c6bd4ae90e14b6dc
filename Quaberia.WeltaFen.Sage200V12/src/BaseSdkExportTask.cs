using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace WeltaFen.Sage200V12
{
    using WeltaFen.Objects;
    using WeltaFen.Sage200V10;
    using WeltaFen.Sage200V10.Objects;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Editors;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.TypeConverters;
    using Quaberia.Database.SqlBuilder.Objects;

    /// <summary>
    /// Sdk Export (Sage 200 v12): the settings its runtime reads. The settings classes are those of
    /// the Sage 200 v10 part.
    /// </summary>
    [Serializable()]
    public abstract class BaseSdkExportTask : BaseSage200Task
    {
        #region Properties

        /// <summary>
        /// Output File
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file the exported data will be written to.")]
        [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
        [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// List of columns to export in addition to those specified in Export Settings
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Query Settings")]
        [Description("Settings to allow exporting additional information and filtering of the data.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public QuerySettings<Sage200SdkJoin> SdkQuerySettings { get; set; }

        /// <summary>
        /// Settings determining what type of objects to export.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SdkExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Use Caching
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Use Caching")]
        [Description("Will cache certain common types which could be referenced in mulitple places, " +
            "to minimise the amount of database activity, and decrease to overall export time. " +
            "This will use more memory, if you encounter out of memory issues, then try disabling this setting.")]
        public bool UseCaching { get; set; }

        /// <summary>
        /// Cleanse Characters
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Characters To Cleanse")]
        [Description("Enter invalid characters to cleanse from the data during serialization. " +
            "These should be provided as the characters appear in XML (e.g. &#x0; for the 0x00 character).")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter(typeof(CleanseCharacterListConverter))]
        public List<string> CleanseCharacters { get; set; } = new List<string>();
        #endregion

        #region Public Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="dataType">Data type</param>
        public BaseSdkExportTask(string dataType) : base()
        {
            // Every export starts with empty query settings and default export settings so the
            // runtime never sees null.
            this.SdkQuerySettings = new QuerySettings<Sage200SdkJoin>();
            this.ExportSettings = new SdkExportSettings();

            // The data type forms the default file name, e.g. "customers" gives
            // "sage_200_export_customers.xml".
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_200_export_{dataType}.xml");

            // Caching is on by default; the setting's description advises turning it off if memory
            // runs out.
            this.UseCaching = true;
        }

        /// <summary>
        /// Hidden from the designer; kept only so older saved tasks still deserialize and can be
        /// moved to SdkQuerySettings in Upgrade.
        /// </summary>
        [Browsable(false)]
        public QuerySettings QuerySettings { get; set; }

        /// <summary>
        /// Upgrades
        /// </summary>
        /// <param name="serializedVersion"></param>
        public override void Upgrade(Version serializedVersion)
        {
            // v2022.11

            Version v2022_11_1 = new Version("2022.11.1");

            // Runs only for tasks saved before 2022.11.1; newer tasks keep their SdkQuerySettings
            // as they are.
            if (this.ShouldUpgrade(serializedVersion, v2022_11_1))
            {
                // QuerySettings -> SdkQuerySettings

                if (this.QuerySettings != null)
                {
                    // Replaces SdkQuerySettings wholesale; columns and where clauses are cloned
                    // and each join is wrapped as a Sage200SdkJoin so the new settings do not
                    // share objects with the old ones.
                    this.SdkQuerySettings = new QuerySettings<Sage200SdkJoin>()
                    {
                        Columns = this.QuerySettings.Columns.Select(c => (string)c.Clone()).ToList(),

                        Joins = this.QuerySettings.Joins.Select(j => new Sage200SdkJoin(j)).ToList(),

                        Where = this.QuerySettings.Where.Select(w => w.Clone()).ToList()
                    };
                }
            }
        }

        #endregion
    }
}
