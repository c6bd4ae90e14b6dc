/*
 * Import settings base for company records that adds options for generating record IDs. The older
 * AutoGenerateAccountId flag is hidden from the property grid, and Upgrade carries its value into
 * the newer AutoGenerateAccountIdSettings object when older serialized settings are loaded.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using System;

    using Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Quaberia.ERP.Sage50USV2023_0.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects.COM;
    using System.ComponentModel;

    public abstract class BaseImportCompany : BaseImport
    {
        #region Properties

        [Browsable(false)]
        [Category("Import Settings"), DisplayName("Auto Generate Account IDs"), Description("Set to true to automatically generate an ID for each record if it isn't specified in the input file.")]
        public bool AutoGenerateAccountId { get; set; }

        #endregion

        #region Constructors

        public BaseImportCompany()
        {
            // A new settings object is created so the expandable property is not null for a newly
            // built task.
            AutoGenerateAccountIdSettings = new CompanyIdGenerationSettings();
        }

        #endregion


        [Category("Import Settings"), DisplayName("Auto Generate ID Settings"), Description("Settings for auto generating IDs")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CompanyIdGenerationSettings AutoGenerateAccountIdSettings { get; set; }

        #region Methods

        public override void Upgrade(Version serializedVersion)
        {
            // ShouldUpgrade compares the stored version with this one; when it returns true, the
            // settings object is rebuilt and only AutoGenerateId is taken from the legacy flag, so
            // every other setting keeps the value the constructor gives it.
            Version companyIdGenSettingsVersion = new Version("2022.2.1"); // Auto Generate ID Settings
            
            if (base.ShouldUpgrade(serializedVersion, companyIdGenSettingsVersion))
            {
                AutoGenerateAccountIdSettings = new CompanyIdGenerationSettings();
                AutoGenerateAccountIdSettings.AutoGenerateId = this.AutoGenerateAccountId;

                // Set latest serialized version
                serializedVersion = companyIdGenSettingsVersion;
            }
        }
        #endregion
    }
}
