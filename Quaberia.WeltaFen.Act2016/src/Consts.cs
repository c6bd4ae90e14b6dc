/*
 * String constants shared by the ACT! 2016 tasks. They cover the system and version names, field
 * keys in TABLE.COLUMN form that are handed to the ACT! framework to read record values, default
 * file names, property-grid categories, setting labels and descriptions, task names and help page
 * paths. All are compile-time constants, so they can be used inside attribute arguments such as
 * Category, DisplayName, Description, Task and HelpLink, as BaseSageActTask and ExportCompanies
 * do.
 */
namespace WeltaFen.Act2016
{
    public class Consts
    {
        /// <summary>
        /// SystemName is joined into ConnectionName and into several Setting descriptions, so
        /// changing it changes every user-facing label built from it.
        /// </summary>
        public const string SystemName = "ACT!";
        public const string VersionName = "2016";

        /// <summary>
        /// Evaluates to "ACT! 2016". It is used in the connection property's display name and in
        /// Connect's error message.
        /// </summary>
        public const string ConnectionName = SystemName + " " + VersionName;

        public const string USERNAME = "SAGEACT.USERNAME";
        public const string PASSWORD = "SAGEACT.PASSWORD";
        public const string HOST = "SAGEACT.HOST";
        public const string COMPANY = "SAGEACT.COMPANY";

        /// <summary>
        /// Contact field keys in the same table-dot-column form as Company. The table prefix keeps
        /// them apart from company keys with the same column part; BUSINESS_CITY, for example,
        /// exists in both classes with different values.
        /// </summary>
        public class Contact
        {
            public const string COMPANYNAME = "TBL_CONTACT.COMPANYNAME";
            public const string NAMEPREFIX = "TBL_CONTACT.NAMEPREFIX";
            public const string NAMESUFFIX = "TBL_CONTACT.NAMESUFFIX";
            public const string FIRSTNAME = "TBL_CONTACT.FIRSTNAME";
            public const string MIDDLENAME = "TBL_CONTACT.MIDDLENAME";
            public const string LASTNAME = "TBL_CONTACT.LASTNAME";
            public const string FULLNAME = "TBL_CONTACT.FULLNAME";
            public const string BUSINESS_LINE1 = "TBL_CONTACT.BUSINESS_LINE1";
            public const string BUSINESS_LINE2 = "TBL_CONTACT.BUSINESS_LINE2";
            public const string BUSINESS_LINE3 = "TBL_CONTACT.BUSINESS_LINE3";
            public const string BUSINESS_CITY = "TBL_CONTACT.BUSINESS_CITY";
            public const string BUSINESS_STATE = "TBL_CONTACT.BUSINESS_STATE";
            public const string BUSINESS_POSTALCODE = "TBL_CONTACT.BUSINESS_POSTALCODE";
            public const string BUSINESS_COUNTRYNAME = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
            public const string BUSINESS_PHONE = "TBL_CONTACT.BUSINESS_PHONE";
            public const string BUSINESS_EMAIL = "TBL_CONTACT.BUSINESS_EMAIL";
            public const string MOBILE_PHONE = "TBL_CONTACT.MOBILE_PHONE";
            public const string FAX_PHONE = "TBL_CONTACT.FAX_PHONE";
            public const string HOME_LINE1 = "TBL_CONTACT.HOME_LINE1";
            public const string HOME_LINE2 = "TBL_CONTACT.HOME_LINE2";
            public const string HOME_LINE3 = "TBL_CONTACT.HOME_LINE3";
            public const string HOME_CITY = "TBL_CONTACT.HOME_CITY";
            public const string HOME_STATE = "TBL_CONTACT.HOME_STATE";
            public const string HOME_POSTALCODE = "TBL_CONTACT.HOME_POSTALCODE";
            public const string HOME_COUNTRYNAME = "TBL_CONTACT.HOME_COUNTRYNAME";
            public const string HOME_PHONE = "TBL_CONTACT.HOME_PHONE";
            public const string PERSONAL_EMAIL = "TBL_CONTACT.PERSONAL_EMAIL";
            public const string LASTRESULTS = "TBL_CONTACT.LASTRESULTS";
            public const string REFERREDBY = "TBL_CONTACT.REFERREDBY";
            public const string BIRTHDATE = "TBL_CONTACT.BIRTHDATE";
            public const string SPOUSENAME = "TBL_CONTACT.SPOUSENAME";
            public const string CATEGORY = "TBL_CONTACT.CATEGORY";
            public const string CONTACTWEBADDRESS = "TBL_CONTACT.CONTACTWEBADDRESS";
        }

        /// <summary>
        /// ExportCompanies passes each of these keys to company.GetString to fill the exported
        /// customer's name and invoice address. The edit-date column used for the incremental
        /// filter is written inline there and is not kept here.
        /// </summary>
        public class Company
        {
            public const string NAME = "TBL_COMPANY.NAME";
            public const string BUSINESS_LINE1 = "TBL_COMPANY.BUSINESS_LINE1";
            public const string BUSINESS_LINE2 = "TBL_COMPANY.BUSINESS_LINE2";
            public const string BUSINESS_LINE3 = "TBL_COMPANY.BUSINESS_LINE3";
            public const string BUSINESS_CITY = "TBL_COMPANY.BUSINESS_CITY";
            public const string BUSINESS_STATE = "TBL_COMPANY.BUSINESS_STATE";
            public const string BUSINESS_POSTALCODE = "TBL_COMPANY.BUSINESS_POSTALCODE";
            public const string BUSINESS_COUNTRYNAME = "TBL_COMPANY.BUSINESS_COUNTRYNAME";
        }

        /// <summary>
        /// Default file names for task inputs and outputs. ExportCompanies uses ExportCompaniesFile
        /// as the initial value of its OutputFile setting.
        /// </summary>
        public class File
        {
            public const string ImportCompaniesFailFile = "act_import_companies_fail.xml";
            public const string ImportCompaniesSuccessFile = "act_import_companies_success.xml";
            public const string ImportContactsFailFile = "act_import_contacts_fail.xml";
            public const string ImportContactsSuccessFile = "act_import_contacts_success.xml";
            public const string ImportOpportunitiesFailFile = "act_import_opportunities_fail.xml";
            public const string ImportOpportunitiesSuccessFile = "act_import_opportunities_success.xml";
            public const string ImportProductsFailFile = "act_import_products_fail.xml";
            public const string ImportProductsSuccessFile = "act_import_products_success.xml";
            public const string ExportCompaniesFile = "act_export_companies.xml";
            public const string ExportContactsFile = "act_export_contacts.xml";
            public const string ExportOpportunitiesFile = "act_export_opportunities.xml";
            public const string ExportProductsFile = "act_export_products.xml";
        }

        /// <summary>
        /// Property-grid group names, used as the first argument of the Category attributes on task
        /// properties.
        /// </summary>
        public class Category
        {
            public const string FileSettings = "File Settings";
            public const string ImportSettings = "Import Settings";
            public const string ExportSettings = "Export Settings";
        }

        /// <summary>
        /// Task display names. ExportCompanies uses the same constant in its Task attribute and as
        /// the Name it sets in its constructor, so the two stay in step.
        /// </summary>
        public class Task
        {
            public const string ImportCompanies = "Import Companies";
            public const string ExportCompanies = "Export Companies";
            public const string ImportContacts = "Import Contacts";
            public const string ExportContacts = "Export Contacts";
            public const string UpdateOrders = "Update Orders";
            public const string UpdateInventory = "Update Inventory";
            public const string UploadListings = "Upload Listings";
            public const string UploadProductImages = "Upload Product Images";
        }

        /// <summary>
        /// Relative help page paths passed to the HelpLink attribute on each task; BaseSageActTask
        /// carries no HelpLink of its own.
        /// </summary>
        public class Help
        {
            public const string Connection = "act/connection.html";
            public const string ImportCompanies = "act/import-companies.html";
            public const string ExportCompanies = "act/export-companies.html";
            public const string ImportContacts = "act/import-contacts.html";
            public const string ExportContacts = "act/export-contacts.html";
            public const string ImportOpportunities = "act/import-opportunities.html";
            public const string ExportOpportunities = "act/export-opportunities.html";
            public const string ImportProducts = "act/import-products.html";
            public const string ExportProducts = "act/export-products.html";
        }

        /// <summary>
        /// Labels and descriptions for task settings, used in pairs on each property's DisplayName
        /// and Description attributes. Several descriptions splice in SystemName, so they read with
        /// the product name when shown.
        /// </summary>
        public class Setting
        {
            public const string OutputFile = "Output File";
            public const string OutputFileDescription = "Where you want to save the exported " + Consts.SystemName + " XML data to.";

            public const string InputFile = "Input";
            public const string InputFileDescription = "The XML containing the " + Consts.SystemName + " data to import. Can be a filename or inline XML.";

            public const string FailFile = "Fail File";
            public const string FailFileDescription = "Where you want to save the " + Consts.SystemName + " XML data that failed to import.";

            public const string SuccessFile = "Success File";
            public const string SuccessFileDescription = "Where you want to save the " + Consts.SystemName + " XML data that was successfully imported.";

            /// <summary>
            /// Describes the ExportCompanies switch between fetching every company and fetching
            /// only those in a filter or in the edit window since LastRan.
            /// </summary>
            public const string ExportAll = "Export All";
            public const string ExportAllDescription = "Whether or not all records should be exported or only those which have been modified since the last time the task ran.";

            public const string FilterFile = "Filter File";
            public const string FilterFileDescription = "Path to the file containing the " + Consts.SystemName + " filter to use when exporting data.";

            /// <summary>
            /// Describes the per-contact switch in GetCompany: when it is set, the LastModified
            /// check against LastRan is skipped.
            /// </summary>
            public const string ExportAllContacts = "Export All Contacts";
            public const string ExportAllContactsDescription = "Whether or not all related Contact records should be exported or only those which have been modified since the last time the task ran.";

            /// <summary>
            /// Both custom-field settings are list values whose entries are field names read one at
            /// a time from each record.
            /// </summary>
            public const string CompanyCustomFields = "Company Custom Fields";
            public const string CompanyCustomFieldsDescription = "List of custom fieds to export from " + Consts.SystemName + " Companies.";

            public const string ContactCustomFields = "Contact Custom Fields";
            public const string ContactCustomFieldsDescription = "List of custom fieds to export from " + Consts.SystemName + " Contacts.";

            /// <summary>
            /// Import-side options; per the description text, the group must already exist in ACT!
            /// before contacts can be linked to it.
            /// </summary>
            public const string GroupName = "Group Name";
            public const string GroupNameDescription = "The group name to associate imported " + Consts.SystemName + " Contacts with. Must be a group that is already set up in " + Consts.SystemName;

            public const string CreateFollowUp = "Create Follow Up";
            public const string CreateFollowUpDescription = "Whether or not a default ToDo Activity should be created against all imported " + Consts.SystemName + " Contacts.";
        }
    }
}
