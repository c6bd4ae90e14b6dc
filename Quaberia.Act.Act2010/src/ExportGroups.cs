/*
 * Defines a workflow task that exports groups. It has settings for related contacts, company
 * divisions, sub groups, notes, activities, history and opportunities, plus a list of group custom
 * fields. The constructor creates every setting. InstantiateApi passes them, with ExportSetting
 * and the converted custom-field list, to the inherited _quaberiaActApiManager to get the group
 * export API. UpdateModifiedDates copies each relation's modification time from that manager back
 * into its setting. The base class decides when the two overrides run.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Act.Framework.Groups;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    /// <summary>
    /// Serializable lets the task be serialized together with its settings, so every type stored in
    /// its properties has to be serializable too.
    /// </summary>
    [Serializable]
    [TaskAttribute("Export Groups", "Workflow")]
    public class ExportGroups : ActBaseFilterableExport<Quaberia.Act.Objects.Group, Link, global::Act.Framework.Groups.Group, GroupList>
    {
        /// <summary>
        /// Each setting's LinkExportType decides whether UpdateModifiedDates touches it, since None
        /// is skipped. Its DateTimeModified receives the time read from the manager. The attributes
        /// label the property in a property grid.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Export Related Contacts")]
        [Description("Whether the related contacts should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportContacts { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Company Divisions")]
        [Description("Whether the related companies should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportCompanies { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Sub Groups")]
        [Description("Whether the sub groups should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportSubGroups { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Notes")]
        [Description("Whether the related notes should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportNotes { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Activities")]
        [Description("Whether the related activities should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportActivities { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export History")]
        [Description("Whether the related history should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportHistory { get; set; }

        [Category("Task Settings")]
        [DisplayName("Export Opportunities")]
        [Description("Whether the related opportunities should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportOpportunities { get; set; }

        /// <summary>
        /// A list-typed QuaberiaObject of custom-field display names. InstantiateApi converts it to
        /// an array through GetCustomFields.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Group Custom Fields")]
        [Description("The custom fields that you would like to export when exporting groups (provide the display name).")]
        public Quaberia.Core.Objects.QuaberiaObject GroupCustomFields { get; set; }

        public ExportGroups() : base("Groups")
        {
            // All seven settings and the field list are created so that UpdateModifiedDates can
            // read LinkExportType on each one. It does so without a null check and would throw on
            // a null setting.
            this.ExportActivities = new LinkedExportSetting();
            this.ExportCompanies = new LinkedExportSetting();
            this.ExportContacts = new LinkedExportSetting();
            this.ExportSubGroups = new LinkedExportSetting();
            this.ExportHistory = new LinkedExportSetting();
            this.ExportNotes = new LinkedExportSetting();
            this.ExportOpportunities = new LinkedExportSetting();
            this.GroupCustomFields = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.ListValue);
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Group, global::Act.Framework.Groups.Group, GroupList>
            InstantiateApi()
        {
            // The arguments are positional, so this order must match the manager's parameters:
            // ExportSetting, custom fields, then contacts, companies, sub groups, notes,
            // activities, history and opportunities.
            return this._quaberiaActApiManager.GetQuaberiaActGroupApi(this.ExportSetting,
                this.GetCustomFields(this.GroupCustomFields).ToArray(), this.ExportContacts, this.ExportCompanies,
                this.ExportSubGroups, this.ExportNotes, this.ExportActivities, this.ExportHistory,
                this.ExportOpportunities);
        }

        /// <summary>
        /// For every relation whose LinkExportType is not None, stores the manager's modification
        /// time for that record kind. A DateTime.MinValue result counts as no time, and the
        /// previous DateTimeModified is kept. For example, with ExportSubGroups set to None, its
        /// date stays unchanged whatever GetSubGroupRecordModifyDateTime returns. Each getter is
        /// called twice.
        /// </summary>
        protected override void UpdateModifiedDates()
        {
            if (this.ExportContacts.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetContactRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportContacts.DateTimeModified = this._quaberiaActApiManager.GetContactRecordModifyDateTime();
            }

            // ExportCompanies reads its time from the company division getter, in line with its
            // display name, rather than from a company getter.
            if (this.ExportCompanies.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportCompanies.DateTimeModified = this._quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime();
            }

            if (this.ExportSubGroups.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetSubGroupRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportSubGroups.DateTimeModified = this._quaberiaActApiManager.GetSubGroupRecordModifyDateTime();
            }

            if (this.ExportNotes.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetNoteRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportNotes.DateTimeModified = this._quaberiaActApiManager.GetNoteRecordModifyDateTime();
            }

            if (this.ExportActivities.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetActivityRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportActivities.DateTimeModified = this._quaberiaActApiManager.GetActivityRecordModifyDateTime();
            }

            if (this.ExportHistory.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetHistoryRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportHistory.DateTimeModified = this._quaberiaActApiManager.GetHistoryRecordModifyDateTime();
            }

            if (this.ExportOpportunities.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetOpportunityRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportOpportunities.DateTimeModified = this._quaberiaActApiManager.GetOpportunityRecordModifyDateTime();
            }
        }
    }
}
