/*
 * Holds the history-retention rule for a workflow: keep a number of days of jobs, keep a number of
 * jobs, or keep everything. The category, display-name and description attributes are read by
 * property-grid style editors to label each setting, and Browsable(false) hides IsEnabled there.
 * ToString turns the current choice into a readable sentence.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Core.Objects
{
    public class LogHouseKeepingSettings
    {
        public const string HouseKeepingCategory = "House Keeping Settings";

        [Category(HouseKeepingCategory)]
        [DisplayName("Type")]
        [Description("Used to specify whether you would like to keep a set number of jobs in the workflow history, or keep jobs for a set number of days.")]
        public LogHouseKeepingSettingsTypeEnum Type { get; set; }

        private int _number;
        [Category(HouseKeepingCategory)]
        [DisplayName("Number")]
        [Description("Specifies the number of jobs to keep in the workflow history or the number of days worth of jobs to keep, depending upon the Type specified.")]
        public int Number {
            get { return _number; }
            // Values below MinHouseKeepingNumber are raised to it rather than rejected, so setting
            // 3 stores 10 and setting 25 stores 25.
            set {
                if (value >= MinHouseKeepingNumber)
                    _number = value;
                else
                    _number = MinHouseKeepingNumber;
            }
        }

        [Browsable(false)]
        public bool IsEnabled
        {
            // Only NotEnabled turns housekeeping off; NumberOfDays and NumberOfJobs both count as
            // enabled.
            get { return Type != LogHouseKeepingSettingsTypeEnum.NotEnabled; }
        }

        private const LogHouseKeepingSettingsTypeEnum DefaultHouseKeepingType = LogHouseKeepingSettingsTypeEnum.NumberOfDays;
        private const int DefaultHouseKeepingNumber = 90;
        private const int MinHouseKeepingNumber = 10;

        public LogHouseKeepingSettings()
        {
            Type = DefaultHouseKeepingType;
            // Goes through the Number setter, so the default of 90 is also checked against the
            // minimum of 10.
            Number = DefaultHouseKeepingNumber;
        }

        public override string ToString()
        {
            var summary = String.Empty;
            // A Type value outside the three cases leaves the summary as the empty string.
            switch (Type)
            {
                case LogHouseKeepingSettingsTypeEnum.NumberOfDays:
                    summary = String.Format("The last {0} days of history will be retained", Number);
                    break;
                case LogHouseKeepingSettingsTypeEnum.NumberOfJobs:
                    summary = String.Format("The last {0} jobs in the history will be retained", Number);
                    break;
                case LogHouseKeepingSettingsTypeEnum.NotEnabled:
                    summary = "All history will be retained";
                    break;
            }
            return summary;
        }
    }
}
