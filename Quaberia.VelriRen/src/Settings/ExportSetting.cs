using System;
using System.Linq;
using System.ComponentModel;
using Quaberia.Core.TypeConverters;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Settings
{
    /// <summary>
    /// This classed is used to control how records get exported from VelriRen
    /// </summary>
    [Serializable]
    [Category("Task Settings")]
    [DisplayName("Export Settings")]
    [Description("Select which records will be exported.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExportSetting
    {
        /// <summary>
        /// Date used to filter Modified or New records
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Date Modified")]
        [Description("Used when querying VelriRen for New or Modified records (e.g. only records with an update date after this date will be exported).")]
        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Can be Modified or New or All Records
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Modified, New or All Records")]
        [Description("If modified, new or all records should be exported.")]
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Display name of the time zone configured on the server
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Time Zone")]
        [Description("The Time Zone configured on the CW Server.")]
        [TypeConverterAttribute(typeof(TimeZoneConverter))]
        public string TimeZone
        {
            // Display name of the time zone; setting it also resolves the matching TimeZoneInfo.
            get { return _zoneName; }
            set
            {
                _zoneName = value;
                // Left null when no installed time zone has this exact display name, so a value
                // saved on another machine still loads.
                SelectedTimeZone =
                    (from tz in TimeZoneInfo.GetSystemTimeZones()
                     where tz.DisplayName == _zoneName
                     select tz).FirstOrDefault();
            }
        }
        private string _zoneName;

        /// <summary>
        /// Time zone matching the selected display name
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public TimeZoneInfo SelectedTimeZone { get; private set; }

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        public ExportSetting()
            : base()
        {
            // Defaults to exporting records modified since the moment the settings were created,
            // in the local time zone.
            this.DateTimeModified = DateTime.Now;
            this.ExportType = ExportTypeEnum.Modified;
            this.TimeZone = TimeZoneInfo.Local.DisplayName;
        }

        /// <summary>
        /// Summary shown for the settings; stays empty for any export type not listed below.
        /// </summary>
        public override string ToString()
        {
            string exportType = string.Empty;
            switch (this.ExportType)
            {
                case ExportTypeEnum.All:
                    exportType = "Exporting all records";
                    break;
                case ExportTypeEnum.Modified:
                    exportType = string.Format("Exporting records updated since {0}", this.DateTimeModified);
                    break;
                case ExportTypeEnum.New:
                    exportType = string.Format("Exporting records updated since {0} and that have never been exported by Quaberia", this.DateTimeModified);
                    break;
            }

            return exportType;
        }
    }


}
