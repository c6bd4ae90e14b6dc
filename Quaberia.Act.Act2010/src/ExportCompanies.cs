/*
 * Exports ACT! companies to XML through the filter file, with "Companies" as the root element.
 * Besides the main ExportSetting it carries one LinkedExportSetting per kind of related record,
 * plus a list of company custom field display names, and InstantiateApi passes all of them to the
 * API manager. After a successful run the base class calls UpdateModifiedDates. That method copies
 * the newest modified dates the manager recorded for linked records back into these settings, so
 * incremental runs of linked data continue from there.
 */
using System;
using System.ComponentModel;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Export Companies", "Workflow")]
    [HelpLinkAttribute("act/export-companies.html")]
    public class ExportCompanies : ActBaseFilterableExport<Act.Objects.Company, Act.Objects.Link, global::Act.Framework.Companies.Company, global::Act.Framework.Companies.CompanyList>
    {
        #region Public Properties
        /// <summary>
        /// Each LinkedExportSetting has a LinkExportType, where None makes UpdateModifiedDates skip
        /// that kind, and its own DateTimeModified watermark.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Export Related Contacts")]
        [Description("Whether the related contacts should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportContacts { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Company Divisions")]
        [Description("Whether the company divisions should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportCompanyDivisions { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Groups")]
        [Description("Whether the related groups should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportGroups { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Notes")]
        [Description("Whether the related notes should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportNotes { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Activities")]
        [Description("Whether the related activities should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportActivities { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export History")]
        [Description("Whether the related history should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportHistory { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Opportunities")]
        [Description("Whether the related opportunities should be exported, their id's only or not at all.")]
        public QuaberiaApi.Settings.LinkedExportSetting ExportOpportunities { get; set; }

        /// <summary>
        /// A list-valued object of display names. GetCustomFields turns it into strings and falls
        /// back to none if it cannot be converted.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Company Custom Fields")]
        [Description("The custom fields that you would like to export when exporting companies (provide the display name).")]
        public QuaberiaObject CompanyCustomFields { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The default constructor to export ACT! Companies.
        /// </summary>
        public ExportCompanies() : base("Companies")
        {
            // Every setting starts as a new default instance, so a freshly created task has no
            // null settings for InstantiateApi or UpdateModifiedDates to dereference.
            ExportActivities = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportCompanyDivisions = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportContacts = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportGroups = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportHistory = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportNotes = new QuaberiaApi.Settings.LinkedExportSetting();
            ExportOpportunities = new QuaberiaApi.Settings.LinkedExportSetting();
            CompanyCustomFields = new QuaberiaObject(QuaberiaObjectType.ListValue);
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Called from RunActInternal while the session is open, so _quaberiaActApiManager is set.
        /// The custom field list is resolved to an array of names on every call; for example, a
        /// list of two display names becomes a two-element array.
        /// </summary>
        protected override QuaberiaApi.QuaberiaActApiExportableBase<Act.Objects.Company, global::Act.Framework.Companies.Company, global::Act.Framework.Companies.CompanyList> InstantiateApi()
        {
            return _quaberiaActApiManager.GetQuaberiaActCompanyApi(ExportSetting, GetCustomFields(CompanyCustomFields).ToArray(), ExportContacts, ExportCompanyDivisions, ExportGroups, ExportNotes, ExportActivities, ExportHistory, ExportOpportunities);
        }

        /// <summary>
        /// Runs only after a successful export. For each linked kind that is not None, the
        /// manager's recorded date replaces the stored watermark, while MinValue means nothing was
        /// seen for that kind and the old watermark stays. For example, contacts set to export with
        /// a later manager date move ExportContacts.DateTimeModified forward, while notes set to
        /// None keep their value.
        /// </summary>
        protected override void UpdateModifiedDates()
        {
            if (ExportContacts.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetContactRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportContacts.DateTimeModified = _quaberiaActApiManager.GetContactRecordModifyDateTime();
            }

            if (ExportCompanyDivisions.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportCompanyDivisions.DateTimeModified = _quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime();
            }

            if (ExportGroups.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetGroupRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportGroups.DateTimeModified = _quaberiaActApiManager.GetGroupRecordModifyDateTime();
            }

            if (ExportActivities.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetActivityRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportActivities.DateTimeModified = _quaberiaActApiManager.GetActivityRecordModifyDateTime();
            }

            if (ExportHistory.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetHistoryRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportHistory.DateTimeModified = _quaberiaActApiManager.GetHistoryRecordModifyDateTime();
            }

            if (ExportNotes.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetNoteRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportNotes.DateTimeModified = _quaberiaActApiManager.GetNoteRecordModifyDateTime();
            }

            // The same check-then-copy step is repeated for each of the seven linked settings, and
            // the manager getter is read twice per kind.
            if (ExportOpportunities.LinkExportType != QuaberiaApi.Settings.LinkedExportTypeEnum.None && _quaberiaActApiManager.GetOpportunityRecordModifyDateTime() != System.DateTime.MinValue)
            {
                ExportOpportunities.DateTimeModified = _quaberiaActApiManager.GetOpportunityRecordModifyDateTime();
            }
        }
        #endregion
    }
}
