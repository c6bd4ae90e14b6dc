/*
 * Holds a cut-off date and a switch that turns it on; per its Description, when the switch is off
 * records download up to the current date.
 */
using System;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    [Serializable]
    public class DownloadToSettings
    {
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Download To Date")]
        [System.ComponentModel.Description("Download records up to this date.")]
        public DateTime DownloadToDate { get; set; }

        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Download To Enabled")]
        [System.ComponentModel.Description("Set to true to only download records up to a certain date, if disabled will download records up to the current date.")]
        public bool DownloadToEnabled { get; set; }

        /// <summary>
        /// New settings start disabled, with the date set to the moment of creation.
        /// </summary>
        public DownloadToSettings()
        {
            DownloadToDate = DateTime.Now;
            DownloadToEnabled = false;
        }

        /// <summary>
        /// Reports only whether the cut-off is on, not the date itself.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Download To is currently {0}", DownloadToEnabled ? "enabled" : "disabled");
        }
    }
}
