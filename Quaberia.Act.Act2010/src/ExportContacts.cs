/*
 * Defines a workflow task that exports contacts. It has one setting for each related record kind
 * (companies, groups, notes, activities, history and opportunities) and a list of contact custom
 * fields. The constructor gives every setting a default instance. InstantiateApi hands those
 * settings and the converted custom-field list to the inherited _quaberiaActApiManager to build
 * the contact export API. UpdateModifiedDates copies modification times from that same manager
 * back into the settings. The base class decides when the two overrides run.
 */
using Act.Framework.Contacts;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;

namespace Quaberia.Act.Act2010
{
    /// <summary>
    /// Serializable lets the task be serialized together with the settings held in its properties,
    /// so every type stored in those properties has to be serializable as well.
    /// </summary>
    [Serializable]
    [TaskAttribute("Export Contacts", "Workflow")]
    [HelpLink("act/export-contacts.html")]
    public class ExportContacts : ActBaseFilterableExport<Quaberia.Act.Objects.Contact, Link, global::Act.Framework.Contacts.Contact, ContactList>
    {
        /// <summary>
        /// Each LinkedExportSetting carries a LinkExportType and a DateTimeModified. A
        /// LinkExportType of None makes UpdateModifiedDates skip that relation. The Category,
        /// DisplayName and Description attributes group and label the property in a property grid.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Export Companies")]
        [Description(
            "Whether the companies relating to the contacts should be exported, their id's only or not at all.")]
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

        [Category("Task Settings")]
        [DisplayName("Export Opportunities")]
        [Description("Whether the related opportunities should be exported, their id's only or not at all.")]
        public LinkedExportSetting ExportOpportunities { get; set; }

        /// <summary>
        /// Held as a list-typed QuaberiaObject of display names rather than a plain array.
        /// InstantiateApi turns it into an array through GetCustomFields and ToArray.
        /// </summary>
        [Category("Task Settings")]
        [DisplayName("Contact Custom Fields")]
        [Description("The custom fields that you would like to export when exporting contacts (provide the display name).")]
        public Quaberia.Core.Objects.QuaberiaObject ContactCustomFields { get; set; }

        public ExportContacts() : base("Contacts")
        {
            // Each setting is created here because UpdateModifiedDates reads LinkExportType on
            // every one of them without a null check. A setting left null would throw a
            // NullReferenceException there.
            this.ExportActivities = new LinkedExportSetting();
            this.ExportCompanies = new LinkedExportSetting();
            this.ExportGroups = new LinkedExportSetting();
            this.ExportHistory = new LinkedExportSetting();
            this.ExportNotes = new LinkedExportSetting();
            this.ExportOpportunities = new LinkedExportSetting();
            this.ContactCustomFields = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.ListValue);
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Contact, global::Act.Framework.Contacts.Contact,
            ContactList> InstantiateApi()
        {
            // The arguments are positional, so the settings must stay in the order the manager
            // takes them: ExportSetting, custom fields, then companies, groups, notes, activities,
            // history and opportunities.
            return this._quaberiaActApiManager.GetQuaberiaActContactApi(this.ExportSetting,
                this.GetCustomFields(this.ContactCustomFields).ToArray(), this.ExportCompanies, this.ExportGroups,
                this.ExportNotes, this.ExportActivities, this.ExportHistory, this.ExportOpportunities);
        }

        /// <summary>
        /// For each relation that is not None, stores the manager's modification time for that
        /// record kind in the setting. DateTime.MinValue from the manager counts as no time, so the
        /// old value is kept. For example, if ExportNotes is None or GetNoteRecordModifyDateTime
        /// returns MinValue, ExportNotes.DateTimeModified is left as it was. Each getter is called
        /// twice, once to test and once to store.
        /// </summary>
        protected override void UpdateModifiedDates()
        {
            if (this.ExportCompanies.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetCompanyRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportCompanies.DateTimeModified = this._quaberiaActApiManager.GetCompanyRecordModifyDateTime();
            }

            if (this.ExportGroups.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetGroupRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportGroups.DateTimeModified = this._quaberiaActApiManager.GetGroupRecordModifyDateTime();
            }

            if (this.ExportHistory.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetHistoryRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportHistory.DateTimeModified = this._quaberiaActApiManager.GetHistoryRecordModifyDateTime();
            }

            if (this.ExportNotes.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetNoteRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportNotes.DateTimeModified = this._quaberiaActApiManager.GetNoteRecordModifyDateTime();
            }

            if (this.ExportOpportunities.LinkExportType != LinkedExportTypeEnum.None && this._quaberiaActApiManager.GetOpportunityRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportOpportunities.DateTimeModified = this._quaberiaActApiManager.GetOpportunityRecordModifyDateTime();
            }

            if (this.ExportActivities.LinkExportType != LinkedExportTypeEnum.None &&
                this._quaberiaActApiManager.GetActivityRecordModifyDateTime() != DateTime.MinValue)
            {
                this.ExportActivities.DateTimeModified = this._quaberiaActApiManager.GetActivityRecordModifyDateTime();
            }
        }
    }
}
