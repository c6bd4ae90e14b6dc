/*
 * Holds the choice between exporting only payouts newer than a given id or every payout,
 * defaulting to new records from id 0. ToString summarises that choice for display, and the Since
 * ID value only appears in the summary for the New mode.
 */
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.Shopify.Objects
{
    [Serializable]
    public class PayoutExportSettings
    {
        public enum PayoutExportTypeEnum
        {
            New,
            All
        }

        /// <summary>
        /// Public constructor sets default values
        /// </summary>
        public PayoutExportSettings()
        {
            SinceId = 0;
            ExportType = PayoutExportTypeEnum.New;
        }

        [Category("Export Settings")]
        [DisplayName("Since ID")]
        [Description("Used when exporting new records. Records where the ID is higher than this value will be exported.")]
        public long SinceId { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export New or All Records")]
        [Description("If new or all records should be exported.")]
        public PayoutExportTypeEnum ExportType { get; set; }

        public override string ToString()
        {
            string display = string.Empty;

            switch (ExportType)
            {
                case PayoutExportTypeEnum.New:
                    // With the constructor defaults this reads "New records from ID 0".
                    display = $"New records from ID {SinceId}";
                    break;
                case PayoutExportTypeEnum.All:
                    display = "Exporting all records";
                    break;
            }

            return display;
        }
    }
}
