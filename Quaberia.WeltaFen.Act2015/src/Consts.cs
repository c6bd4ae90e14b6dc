/*
 * Holds the string constants shared by the ACT! 2015 tasks. These cover connection setting keys,
 * table-qualified field names read through the ACT! framework, default file names, and designer
 * category and label text. They also include task names and relative help paths. Nested classes
 * group the values by use, so callers write paths such as Consts.Company.NAME or
 * Consts.Setting.ExportAll. Because these are const, C# embeds the values in any calling assembly
 * at compile time, so changing one needs the callers rebuilt too.
 */
using System.Collections.Generic;

namespace WeltaFen.Act2015
{
    public class Consts
    {
        public const string SystemName = "ACT!";
        public const string VersionName = "2015";
        /// <summary>
        /// Evaluates to "ACT! 2015". BaseSageActTask uses it for the connection property's display
        /// name and in its "no connection selected" error message.
        /// </summary>
        public const string ConnectionName = SystemName + " " + VersionName;
        /// <summary>
        /// Setting keys, each prefixed with SAGEACT and followed by the item it names: user name,
        /// password, host and company.
        /// </summary>
        public const string USERNAME = "SAGEACT.USERNAME";
        public const string PASSWORD = "SAGEACT.PASSWORD";
        public const string HOST = "SAGEACT.HOST";
        public const string COMPANY = "SAGEACT.COMPANY";

        /// <summary>
        /// Contact field names, each in the form TBL_CONTACT.&lt;COLUMN&gt;, the qualified style
        /// the ACT! framework accepts when a field is read by name.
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

            /// <summary>
            /// Business address lines, city, state, postal code and country name. They mirror the
            /// company address set below, so an address can be mapped the same way for either
            /// record type.
            /// </summary>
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

            /// <summary>
            /// The home address group has the same seven parts as the business group, with only the
            /// HOME_ prefix changed.
            /// </summary>
            public const string HOME_LINE1 = "TBL_CONTACT.HOME_LINE1";
            public const string HOME_LINE2 = "TBL_CONTACT.HOME_LINE2";
            public const string HOME_LINE3 = "TBL_CONTACT.HOME_LINE3";
            public const string HOME_CITY = "TBL_CONTACT.HOME_CITY";
            public const string HOME_STATE = "TBL_CONTACT.HOME_STATE";
            public const string HOME_POSTALCODE = "TBL_CONTACT.HOME_POSTALCODE";
            public const string HOME_COUNTRYNAME = "TBL_CONTACT.HOME_COUNTRYNAME";

            public const string HOME_PHONE = "TBL_CONTACT.HOME_PHONE";

            public const string PERSONAL_EMAIL = "TBL_CONTACT.PERSONAL_EMAIL";

            /// <summary>
            /// Assorted contact details that do not belong to the name, address, phone or email
            /// groups above.
            /// </summary>
            public const string LASTRESULTS = "TBL_CONTACT.LASTRESULTS";
            public const string REFERREDBY = "TBL_CONTACT.REFERREDBY";
            public const string BIRTHDATE = "TBL_CONTACT.BIRTHDATE";
            public const string SPOUSENAME = "TBL_CONTACT.SPOUSENAME";
            public const string CATEGORY = "TBL_CONTACT.CATEGORY";
            public const string CONTACTWEBADDRESS = "TBL_CONTACT.CONTACTWEBADDRESS";
        }

        /// <summary>
        /// ExportCompanies.GetCompany reads all eight of these with company.GetString. The country
        /// name is also turned into a code by CountryHelper.NameToCode.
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
        /// These are default file names, not full paths. ExportCompanies passes ExportCompaniesFile
        /// as the starting value of its OutputFile setting. Each import kind has a fail and success
        /// pair so rejected and accepted records can be written apart.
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
        /// Category names that group the task settings in the designer. ExportCompanies uses
        /// FileSettings for its output file and ExportSettings for its other options.
        /// </summary>
        public class Category
        {
            public const string FileSettings = "File Settings";
            public const string ImportSettings = "Import Settings";
            public const string ExportSettings = "Export Settings";
        }

        /// <summary>
        /// Display names for tasks. ExportCompanies uses its entry both in TaskAttribute and as the
        /// Name set in its constructor, so both show the same text.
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
        /// Relative help page paths, each under act/, attached to a task through HelpLinkAttribute;
        /// ExportCompanies uses the ExportCompanies entry.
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
        /// Each setting has a label constant and a matching Description constant, for use as a pair
        /// in DisplayName and Description attributes. Adding a setting means adding both names.
        /// </summary>
        public class Setting
        {
            public const string OutputFile = "Output File";
            public const string OutputFileDescription = "Where you want to save the exported ACT! XML data to.";

            /// <summary>
            /// The label is just "Input", but its description says the value can be either a
            /// filename or inline XML.
            /// </summary>
            public const string InputFile = "Input";
            public const string InputFileDescription = "The XML containing the ACT! data to import. Can be a filename or inline XML.";

            public const string FailFile = "Fail File";
            public const string FailFileDescription = "Where you want to save the ACT! XML data that failed to import.";

            public const string SuccessFile = "Success File";
            public const string SuccessFileDescription = "Where you want to save the ACT! XML data that was successfully imported.";

            /// <summary>
            /// In ExportCompanies, leaving this false picks companies either by the filter file or
            /// by edit date since the last run.
            /// </summary>
            public const string ExportAll = "Export All";
            public const string ExportAllDescription = "Whether or not all records should be exported or only those which have been modified since the last time the task ran.";

            public const string FilterFile = "Filter File";
            public const string FilterFileDescription = "Path to the file containing the ACT! filter to use when exporting data.";
        
            /// <summary>
            /// Works apart from ExportAll: ExportCompanies checks it per contact, so a full company
            /// export can still leave out contacts not changed since the last run.
            /// </summary>
            public const string ExportAllContacts = "Export All Contacts";
            public const string ExportAllContactsDescription = "Whether or not all related Contact records should be exported or only those which have been modified since the last time the task ran.";
        
            /// <summary>
            /// Each list entry is a field name that ExportCompanies reads from every exported
            /// record.
            /// </summary>
            public const string CompanyCustomFields = "Company Custom Fields";
            public const string CompanyCustomFieldsDescription = "List of custom fieds to export from ACT! Companies.";
        
            public const string ContactCustomFields = "Contact Custom Fields";
            public const string ContactCustomFieldsDescription = "List of custom fieds to export from ACT! Contacts.";
        
            /// <summary>
            /// The description requires the group to exist in ACT! already; nothing in these
            /// constants checks that.
            /// </summary>
            public const string GroupName = "Group Name";
            public const string GroupNameDescription = "The group name to associate imported ACT! Contacts with. Must be a group that is already set up in ACT!";
        
            public const string CreateFollowUp = "Create Follow Up";
            public const string CreateFollowUpDescription = "Whether or not a default ToDo Activity should be created against all imported ACT! Contacts.";
        }
    }
}
