/*
 * Holds the settings for importing company accounts. It adds ID generation settings that the
 * property grid can expand, and it moves the older flat auto-generate flag into those settings
 * when a task saved in the older format is loaded. The flat flag is hidden from the grid, and
 * Upgrade is the only place that reads it.
 */
using System;
using System.ComponentModel;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseImportCompany : BaseImport
    {
        /// <summary>
        /// Automatically generate a new ID if one is not provided in the input file.
        /// </summary>
        [Browsable(false), Category("Import Settings"), DisplayName("Auto Generate Account IDs"), Description("Set to true to automatically generate an ID for each record if it isn't specified in the input file.")]
        public bool AutoGenerateAccountId { get; set; }

        public BaseImportCompany()
        {
            // A task built fresh gets default generation settings, so the property grid always has
            // an object to expand.
            AutoGenerateAccountIdSettings = new CompanyIdGenerationSettings();
        }

        /// <summary>
        /// The settings to use when auto generating IDs.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Generate ID Settings"), Description("Settings for auto generating IDs")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CompanyIdGenerationSettings AutoGenerateAccountIdSettings { get; set; }

        public override void Upgrade(Version serializedVersion)
        {
            var CompanyIDVersion = new Version("2022.2.1");
            // If ShouldUpgrade returns true for the stored version against 2022.2.1, the settings
            // are replaced by a new object. The value of the old hidden AutoGenerateAccountId flag
            // is copied into that object, so an older task keeps its choice. Any other generation
            // settings start at their defaults.
            if (ShouldUpgrade(serializedVersion, CompanyIDVersion))
            {
                AutoGenerateAccountIdSettings = new CompanyIdGenerationSettings();
                AutoGenerateAccountIdSettings.AutoGenerateId = AutoGenerateAccountId;

                serializedVersion = CompanyIDVersion;
            }
        }
    }
}
