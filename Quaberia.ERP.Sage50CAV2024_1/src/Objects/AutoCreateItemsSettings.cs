namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Whether items missing from Sage are created from the document lines, and the accounts they get.
    /// </summary>
    [Serializable]
    public class AutoCreateItemsSettings
    {
        [DisplayName("Enabled")]
        [Description("Automatically create items in Sage 50 CA where they don't already exist.")]
        public bool Enabled { get; set; }

        [DisplayName("Asset Account")]
        [Description("The asset account of the items created.")]
        public string AssetAccount { get; set; }

        [DisplayName("COGS Account")]
        [Description("The cost of goods sold account of the items created.")]
        public string CogsAccount { get; set; }

        /// <summary>
        /// Both accounts are needed when items are created.
        /// </summary>
        public (bool Result, string Error) Validate()
        {
            if (Enabled && (string.IsNullOrEmpty(AssetAccount) || string.IsNullOrEmpty(CogsAccount)))
                return (false, "An Asset Account and a COGS Account must be given in the Auto Create Items setting to create items");

            return (true, null);
        }

        public override string ToString()
        {
            return Enabled ? "Enabled" : "Disabled";
        }
    }
}
