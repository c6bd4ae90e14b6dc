/*
 * Defines a workflow task that exports opportunities. It has settings for related contacts,
 * company divisions, groups, notes, activities and history, plus two custom-field lists: one for
 * opportunities and one for opportunity products. There is no opportunities setting because
 * opportunities are the records being exported. The constructor creates every setting.
 * InstantiateApi passes them, with ExportSetting, to the inherited _quaberiaActApiManager for the
 * opportunity export API. UpdateModifiedDates writes back the modification times that manager
 * reports.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Act.Framework.Opportunities;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    /// <summary>
    /// Serializable lets the task be serialized with its settings, so each type held in its
    /// properties has to be serializable as well.
    /// </summary>
    [Serializable]
    [TaskAttribute("Export Opportunities", "Workflow")]
    [HelpLink("act/export-opportunities.html")]
    public class ExportOpportunities : ActBaseFilterableExport<Quaberia.Act.Objects.Opportunity, Link, global::Act.Framework.Opportunities.Opportunity, OpportunityList>
    {
        /// <summary>
        /// A LinkExportType of None makes UpdateModifiedDates skip the setting. Otherwise its
        /// DateTimeModified takes the manager's time for that record kind. The attributes group and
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
        [DisplayName("Export Groups")]
        [Description("Whether the related groups should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportGroups { get; set; }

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

        /// <summary>
        /// The two custom-field lists are separate QuaberiaObjects, so fields chosen for
        /// opportunities do not apply to opportunity products, and the reverse holds too.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Opportunity Custom Fields")]
        [Description("The custom fields that you would like to export when exporting opportunities (provide the display name).")]
        public Quaberia.Core.Objects.QuaberiaObject OpportunityCustomFields { get; set; }

        [Category("Task Settings")]
        [DisplayName("Opportunity Product Custom Fields")]
        [Description("The custom fields that you would like to export when exporting opportunity products (provide the display name).")]
        public Quaberia.Core.Objects.QuaberiaObject OpportunityProductCustomFields { get; set; }

        public ExportOpportunities() : base("Opportunities")
        {
            // Every setting and both lists are created here. UpdateModifiedDates dereferences each
            // setting without a null check and would throw on a null one.
            this.ExportActivities = new LinkedExportSetting();
            this.ExportCompanies = new LinkedExportSetting();
            this.ExportContacts = new LinkedExportSetting();
            this.ExportGroups = new LinkedExportSetting();
            this.ExportHistory = new LinkedExportSetting();
            this.ExportNotes = new LinkedExportSetting();
            this.OpportunityCustomFields = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.ListValue);
            this.OpportunityProductCustomFields = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.ListValue);
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Opportunity, global::Act.Framework.Opportunities.Opportunity,
            OpportunityList> InstantiateApi()
        {
            // The arguments are positional. The opportunity fields come before the product fields,
            // followed by contacts, companies, groups, notes, activities and history. Swapping the
            // two arrays would hand each list to the wrong record kind.
            return this._quaberiaActApiManager.GetQuaberiaActOpportunityApi(this.ExportSetting,
                this.GetCustomFields(this.OpportunityCustomFields).ToArray(),
                this.GetCustomFields(this.OpportunityProductCustomFields).ToArray(), this.ExportContacts,
                this.ExportCompanies, this.ExportGroups, this.ExportNotes, this.ExportActivities, this.ExportHistory);
        }

        /// <summary>
        /// For each relation not set to None, copies the manager's modification time into the
        /// setting, unless that time is DateTime.MinValue, which leaves the old value in place. For
        /// example, if ExportHistory is set and GetHistoryRecordModifyDateTime returns a real time,
        /// ExportHistory.DateTimeModified becomes that time.
        /// </summary>
        protected override void UpdateModifiedDates()
        {
            if (this.ExportContacts.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetContactRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportContacts.DateTimeModified = this._quaberiaActApiManager.GetContactRecordModifyDateTime();
            }

            // Company divisions supply the time for ExportCompanies, as the property's display
            // name states.
            if (this.ExportCompanies.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportCompanies.DateTimeModified = this._quaberiaActApiManager.GetCompanyDivisionRecordModifyDateTime();
            }

            if (this.ExportGroups.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetGroupRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportGroups.DateTimeModified = this._quaberiaActApiManager.GetGroupRecordModifyDateTime();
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
        }
    }
}
