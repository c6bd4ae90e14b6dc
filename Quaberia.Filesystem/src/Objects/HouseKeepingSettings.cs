/*
 * Holds the housekeeping rule for workflow data archives: keep a number of archives, keep a number
 * of days, or nothing. Type and Number are edited as grouped properties. ToString turns them into
 * a readable summary.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Filesystem.Objects
{
    public enum HouseKeepingSettingsTypeEnum
    {
        NotEnabled,
        NumberOfArchives,
        NumberOfDays
    }

    public class HouseKeepingSettings
    {
        #region "Constants"
        public const string HOUSEKEEPING_CATEGORY = "House Keeping Settings";
        #endregion

        #region "Locals"
        /// <summary>
        /// Backing field for Number, kept so the setter can reject values that are not positive.
        /// </summary>
        private int _number;
        #endregion

        public HouseKeepingSettings()
        {
            // New settings start in the days mode with the shared default count.
            Type = HouseKeepingSettingsTypeEnum.NumberOfDays;
            Number = Consts.DEFAULT_HOUSEKEEPING_NUMBER;
        }

        #region "Properities"
        [Browsable(false)]
        public bool Enabled { get; set; }

        [Category(HOUSEKEEPING_CATEGORY)]
        [DisplayName("Type")]
        [Description("Used to specify whether you would like to keep a set number of Workflow data archives, or Workflow data archives for a set number of days")]
        public HouseKeepingSettingsTypeEnum Type { get; set; }

        [Category(HOUSEKEEPING_CATEGORY)]
        [DisplayName("Number")]
        [Description("Specifies the number of Workflow data archives to keep or the number of days worth of Workflow data archives to keep, depending upon the Type specified.")]
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                // Zero or negative input is silently dropped and the previous value stays. Setting
                // 5 and then -1 leaves Number at 5.
                if (value > 0)
                {
                    _number = value;
                }
            }
        }

        #endregion

        #region "Overridden"
        /// <summary>
        /// Builds the text from Type. For example, NumberOfArchives with Number 5 gives "House
        /// keeping is enabled, the last 5 archives will be retained", while NotEnabled stops after
        /// "disabled".
        /// </summary>
        public override string ToString()
        {

            var str = string.Format("House keeping is {0}", Type == HouseKeepingSettingsTypeEnum.NotEnabled ? "disabled" : "enabled");

            switch (Type)
            {
                case HouseKeepingSettingsTypeEnum.NumberOfArchives:
                    str += string.Format(", the last {0} archives will be retained", Number);
                    break;
                case HouseKeepingSettingsTypeEnum.NumberOfDays:
                    str += string.Format(", the last {0} days worth of archives will be retained", Number);
                    break;
            }

            return str;
        }
        #endregion

    }
}
