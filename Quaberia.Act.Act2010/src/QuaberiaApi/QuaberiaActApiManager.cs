/*
 * Builds and holds the set of Act record APIs used for one export run, covering activities,
 * companies, contacts, groups, histories, notes, opportunities, opportunity products and products.
 * Each Get method clears all nine fields and builds the requested API with the caller's export
 * setting and link types. It then calls InitialiseApis, which fills the other eight fields with
 * sibling APIs that follow no links and assigns the sibling references between them. Every API
 * built here shares the framework, log, truth object and workflow id given to the constructor. The
 * modify-date getters read timestamps from whatever the last Get left in the fields, so a Get must
 * run before them.
 */
using System;
using Act.Framework;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Core.Interfaces;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    /// <summary>
    /// Builds one set of record APIs per export run and cross-wires them so each kind can reach the
    /// kinds it links to. The Get methods each replace the whole set.
    /// </summary>
    public class QuaberiaActApiManager
    {
        #region Variables

        /// <summary>
        /// The framework handle is only passed on to each API constructor; the manager itself never
        /// calls into it.
        /// </summary>
        ActFramework _actFramework;
        /// <summary>
        /// Shared with every API built, together with the log and workflow id, for the manager's
        /// whole lifetime.
        /// </summary>
        ITruth _truth;
        ILog _log;
        /// <summary>
        /// Passed unchanged to every API constructor, so all APIs in a set work under the same
        /// workflow id.
        /// </summary>
        string _activeWorkflowId;

        /// <summary>
        /// These nine fields are null before the first Get and after FreeApiResources. After any
        /// Get returns, all nine are non-null and wired to one another.
        /// </summary>
        QuaberiaActActivityApi _activities;
        QuaberiaActCompanyApi _companies;
        QuaberiaActContactApi _contacts;
        QuaberiaActGroupApi _groups;
        QuaberiaActHistoryApi _histories;
        QuaberiaActNoteApi _notes;
        QuaberiaActOpportunityApi _opportunities;
        QuaberiaActOpportunityProductApi _opportunityProducts;
        QuaberiaActProductApi _products;

        ExportTypeEnum _exportType;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the arguments and does not check them for null. No API exists until a Get
        /// method is called.
        /// </summary>
        public QuaberiaActApiManager(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId)
        {
            _actFramework = actFramework;
            _log = log;
            _truth = truth;
            _activeWorkflowId = activeWorkflowId;
        }

        #endregion

        #region Methdos

        /// <summary>
        /// Drops every API so the next Get call builds a full new set. The modify-date getters
        /// throw if called after this and before another Get.
        /// </summary>
        public void FreeApiResources()
        {
            // Callers that hold an API returned earlier keep their reference. Clearing these
            // fields only changes what the manager itself reads and what InitialiseApis will
            // rebuild.
            _activities = null;
            _companies = null;
            _contacts = null;
            _groups = null;
            _histories = null;
            _notes = null;
            _opportunities = null;
            _opportunityProducts = null;
            _products = null;
        }

        /// <summary>
        /// The ?? keeps any API already built by the calling Get method, with its link settings, so
        /// the null setting passed for that kind is never used. Every API built here gets
        /// LinkedExportTypeEnum.None for all links, so only the requested kind follows its links
        /// and linking never recurses. Note that these links run in both directions and form
        /// cycles.
        /// </summary>
        public void InitialiseApis(ExportSetting activitiesExportSetting, ExportSetting companiesExportSetting, ExportSetting contactsExportSetting, ExportSetting groupsExportSetting, ExportSetting historyExportSetting, ExportSetting notesExportSetting, ExportSetting opportunitiesExportSetting, ExportSetting productsExportSetting)
        {
            // The activity constructor takes four link types in the order contact, company, group,
            // opportunity, the same order as GetQuaberiaActActivityApi. Example: after
            // GetQuaberiaActContactApi, _contacts is already set, so the contact line is skipped
            // and this line builds activities from activitiesExportSetting.
            _activities = _activities ?? new QuaberiaActActivityApi(_actFramework, _log, _truth, _activeWorkflowId, activitiesExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            // The two nulls take the places of the custom-field array and the division linked
            // setting. So a company sibling exports no custom fields and follows no divisions.
            _companies = _companies ?? new QuaberiaActCompanyApi(_actFramework, _log, _truth, _activeWorkflowId, null, companiesExportSetting, LinkedExportTypeEnum.None, null, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            // The null takes the place of the custom-field array, so a contact sibling carries no
            // custom fields.
            _contacts = _contacts ?? new QuaberiaActContactApi(_actFramework, _log, _truth, _activeWorkflowId, null, contactsExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            // The nulls take the places of the custom-field array and the subgroup linked setting,
            // matching the order used by GetQuaberiaActGroupApi.
            _groups = _groups ?? new QuaberiaActGroupApi(_actFramework, _log, _truth, _activeWorkflowId, null, groupsExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, null, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            _histories = _histories ?? new QuaberiaActHistoryApi(_actFramework, _log, _truth, _activeWorkflowId, historyExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            _notes = _notes ?? new QuaberiaActNoteApi(_actFramework, _log, _truth, _activeWorkflowId, notesExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            // The null takes the place of the opportunity custom-field array.
            _opportunities = _opportunities ?? new QuaberiaActOpportunityApi(_actFramework, _log, _truth, _activeWorkflowId, null, opportunitiesExportSetting, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None, LinkedExportTypeEnum.None);
            // Built with null custom fields unless GetQuaberiaActOpportunityApi has already set
            // this field with the caller's product custom fields.
            _opportunityProducts = _opportunityProducts ?? new QuaberiaActOpportunityProductApi(_actFramework, _log, _truth, _activeWorkflowId, null);
            // Every Get method passes null for productsExportSetting. A product sibling built here
            // therefore always has a null export setting, and only GetQuaberiaActProductApi builds
            // one with a real setting.
            _products = _products ?? new QuaberiaActProductApi(_actFramework, _log, _truth, _activeWorkflowId, productsExportSetting);

            // Wiring runs only after all nine fields are set, so no API is handed a null sibling.
            // Not every API gets every sibling; for example, activities and histories cannot reach
            // notes.
            _activities.QuaberiaActCompanyApi = _companies;
            // Activities can reach companies, contacts, groups and opportunities. They cannot
            // reach histories, products or opportunity products.
            _activities.QuaberiaActContactApi = _contacts;
            _activities.QuaberiaActGroupApi = _groups;
            _activities.QuaberiaActOpportunityApi = _opportunities;

            // Companies, contacts and groups each get the same six siblings: activities, contacts
            // or companies, groups, histories, notes and opportunities. None of them gets
            // products.
            _companies.QuaberiaActActivityApi = _activities;
            _companies.QuaberiaActContactApi = _contacts;
            _companies.QuaberiaActGroupApi = _groups;
            _companies.QuaberiaActHistoryApi = _histories;
            _companies.QuaberiaActNoteApi = _notes;
            _companies.QuaberiaActOpportunityApi = _opportunities;

            // Contacts and companies point at each other, so code that walks these references must
            // not assume the graph ends.
            _contacts.QuaberiaActActivityApi = _activities;
            _contacts.QuaberiaActCompanyApi = _companies;
            _contacts.QuaberiaActGroupApi = _groups;
            _contacts.QuaberiaActHistoryApi = _histories;
            _contacts.QuaberiaActNoteApi = _notes;
            _contacts.QuaberiaActOpportunityApi = _opportunities;

            _groups.QuaberiaActActivityApi = _activities;
            _groups.QuaberiaActCompanyApi = _companies;
            _groups.QuaberiaActContactApi = _contacts;
            _groups.QuaberiaActHistoryApi = _histories;
            _groups.QuaberiaActNoteApi = _notes;
            _groups.QuaberiaActOpportunityApi = _opportunities;

            // Histories get the same four siblings as activities and notes, so none of these three
            // can reach each other.
            _histories.QuaberiaActCompanyApi = _companies;
            _histories.QuaberiaActContactApi = _contacts;
            _histories.QuaberiaActGroupApi = _groups;
            _histories.QuaberiaActOpportunityApi = _opportunities;

            _notes.QuaberiaActCompanyApi = _companies;
            _notes.QuaberiaActContactApi = _contacts;
            _notes.QuaberiaActGroupApi = _groups;
            _notes.QuaberiaActOpportunityApi = _opportunities;

            // Opportunities are the only API wired to all eight other kinds, and the only one that
            // can reach opportunity products.
            _opportunities.QuaberiaActActivityApi = _activities;
            _opportunities.QuaberiaActCompanyApi = _companies;
            _opportunities.QuaberiaActContactApi = _contacts;
            _opportunities.QuaberiaActGroupApi = _groups;
            _opportunities.QuaberiaActHistoryApi = _histories;
            _opportunities.QuaberiaActNoteApi = _notes;
            _opportunities.QuaberiaActOpportunityProductApi = _opportunityProducts;
            _opportunities.QuaberiaActProductApi = _products;

            // Opportunity products reach just opportunities and products. The product API is never
            // handed any sibling.
            _opportunityProducts.QuaberiaActOpportunityApi = _opportunities;
            _opportunityProducts.QuaberiaActProductApi = _products;
        }

        /// <summary>
        /// The activity API takes only four link types, so it has no note or history links. The
        /// returned API is the same object stored in _activities.
        /// </summary>
        public QuaberiaActActivityApi GetQuaberiaActActivityApi(ExportSetting exportSetting, LinkedExportSetting contactExportSetting, LinkedExportSetting companyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            // All APIs are cleared first. Otherwise ?? in InitialiseApis would reuse siblings
            // built for an earlier record kind with stale settings.
            FreeApiResources();

            // A missing linked setting means that link is not followed.
            _activities = new QuaberiaActActivityApi(_actFramework, _log, _truth, _activeWorkflowId, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The activity slot gets null because the activity API already exists. The linked
            // settings become the siblings' own export settings.
            InitialiseApis(null, companyExportSetting, contactExportSetting, groupExportSetting, null, null, opportunityExportSetting, null);

            // Kept in _activities, so GetActivityRecordModifyDateTime reads this instance until
            // the next Get or FreeApiResources.
            return _activities;
        }

        /// <summary>
        /// Company export takes custom fields plus seven linked settings. Divisions are passed
        /// whole, and the other six are reduced to their link type.
        /// </summary>
        public QuaberiaActCompanyApi GetQuaberiaActCompanyApi(ExportSetting exportSetting, string[] companyExportCustomFields, LinkedExportSetting contactExportSetting, LinkedExportSetting divisionCompanyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting noteExportSetting, LinkedExportSetting activityExportSetting, LinkedExportSetting historyExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            FreeApiResources();

            // Divisions and subgroups take the whole linked setting, not just its link type,
            // unlike the other links.
            _companies = new QuaberiaActCompanyApi(_actFramework, _log, _truth, _activeWorkflowId, companyExportCustomFields, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, divisionCompanyExportSetting, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (noteExportSetting != null) ? noteExportSetting.LinkExportType : LinkedExportTypeEnum.None, (activityExportSetting != null) ? activityExportSetting.LinkExportType : LinkedExportTypeEnum.None, (historyExportSetting != null) ? historyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The company slot is null because the company API already exists. Each of the six
            // other linked settings becomes its sibling's export setting, and products get null.
            InitialiseApis(activityExportSetting, null, contactExportSetting, groupExportSetting, historyExportSetting, noteExportSetting, opportunityExportSetting, null);

            return _companies;
        }

        /// <summary>
        /// Contact export has no division or subgroup link, so its constructor takes six plain link
        /// types after the custom fields.
        /// </summary>
        public QuaberiaActContactApi GetQuaberiaActContactApi(ExportSetting exportSetting, string[] contactExportCustomFields, LinkedExportSetting companyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting noteExportSetting, LinkedExportSetting activityExportSetting, LinkedExportSetting historyExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            FreeApiResources();

            _contacts = new QuaberiaActContactApi(_actFramework, _log, _truth, _activeWorkflowId, contactExportCustomFields, exportSetting, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (noteExportSetting != null) ? noteExportSetting.LinkExportType : LinkedExportTypeEnum.None, (activityExportSetting != null) ? activityExportSetting.LinkExportType : LinkedExportTypeEnum.None, (historyExportSetting != null) ? historyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The contact slot is null because the contact API already exists, and the others
            // receive the matching linked settings.
            InitialiseApis(activityExportSetting, companyExportSetting, null, groupExportSetting, historyExportSetting, noteExportSetting, opportunityExportSetting, null);

            return _contacts;
        }

        /// <summary>
        /// Group export mirrors company export, with subgroups in the place of divisions.
        /// </summary>
        public QuaberiaActGroupApi GetQuaberiaActGroupApi(ExportSetting exportSetting, string[] groupExportCustomFields, LinkedExportSetting contactExportSetting, LinkedExportSetting companyExportSetting, LinkedExportSetting subGroupExportSetting, LinkedExportSetting noteExportSetting, LinkedExportSetting activityExportSetting, LinkedExportSetting historyExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            FreeApiResources();

            _groups = new QuaberiaActGroupApi(_actFramework, _log, _truth, _activeWorkflowId, groupExportCustomFields, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, subGroupExportSetting, (noteExportSetting != null) ? noteExportSetting.LinkExportType : LinkedExportTypeEnum.None, (activityExportSetting != null) ? activityExportSetting.LinkExportType : LinkedExportTypeEnum.None, (historyExportSetting != null) ? historyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The group slot is null because the group API already exists.
            InitialiseApis(activityExportSetting, companyExportSetting, contactExportSetting, null, historyExportSetting, noteExportSetting, opportunityExportSetting, null);

            return _groups;
        }

        /// <summary>
        /// The history API takes only four link types. The note and activity settings do not change
        /// its own links; they are used only as the export settings of the note and activity
        /// siblings.
        /// </summary>
        public QuaberiaActHistoryApi GetQuaberiaActHistoryApi(ExportSetting exportSetting, LinkedExportSetting contactExportSetting, LinkedExportSetting companyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting noteExportSetting, LinkedExportSetting activityExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            FreeApiResources();

            _histories = new QuaberiaActHistoryApi(_actFramework, _log, _truth, _activeWorkflowId, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The history slot is null because the history API already exists. Note and activity
            // siblings get the caller's note and activity settings.
            InitialiseApis(activityExportSetting, companyExportSetting, contactExportSetting, groupExportSetting, null, noteExportSetting, opportunityExportSetting, null);

            return _histories;
        }

        /// <summary>
        /// The custom-field parameter is named for groups although this builds notes. The note API
        /// takes the same four link types as activities and histories.
        /// </summary>
        public QuaberiaActNoteApi GetQuaberiaActNoteApi(ExportSetting exportSetting, string[] groupExportCustomFields, LinkedExportSetting contactExportSetting, LinkedExportSetting companyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting opportunityExportSetting)
        {
            FreeApiResources();

            // The custom-field array is accepted but not passed on to the note API.
            _notes = new QuaberiaActNoteApi(_actFramework, _log, _truth, _activeWorkflowId, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (opportunityExportSetting != null) ? opportunityExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // Activity, history and product siblings are built with null export settings, because
            // this method has no parameters for them.
            InitialiseApis(null, companyExportSetting, contactExportSetting, groupExportSetting, null, null, opportunityExportSetting, null);

            return _notes;
        }

        /// <summary>
        /// Opportunity export has no opportunity linked setting of its own, and it takes two
        /// custom-field arrays, one for opportunities and one for opportunity products.
        /// </summary>
        public QuaberiaActOpportunityApi GetQuaberiaActOpportunityApi(ExportSetting exportSetting, string[] opportunityExportCustomFields, string[] opportunityProductExportCustomFields, LinkedExportSetting contactExportSetting, LinkedExportSetting companyExportSetting, LinkedExportSetting groupExportSetting, LinkedExportSetting noteExportSetting, LinkedExportSetting activityExportSetting, LinkedExportSetting historyExportSetting)
        {
            FreeApiResources();

            _opportunities = new QuaberiaActOpportunityApi(_actFramework, _log, _truth, _activeWorkflowId, opportunityExportCustomFields, exportSetting, (contactExportSetting != null) ? contactExportSetting.LinkExportType : LinkedExportTypeEnum.None, (companyExportSetting != null) ? companyExportSetting.LinkExportType : LinkedExportTypeEnum.None, (groupExportSetting != null) ? groupExportSetting.LinkExportType : LinkedExportTypeEnum.None, (noteExportSetting != null) ? noteExportSetting.LinkExportType : LinkedExportTypeEnum.None, (activityExportSetting != null) ? activityExportSetting.LinkExportType : LinkedExportTypeEnum.None, (historyExportSetting != null) ? historyExportSetting.LinkExportType : LinkedExportTypeEnum.None);

            // The opportunity-product API is built here with its custom fields before
            // InitialiseApis, so ?? keeps it instead of building one with null fields.
            _opportunityProducts = new QuaberiaActOpportunityProductApi(_actFramework, _log, _truth, _activeWorkflowId, opportunityProductExportCustomFields);

            // The opportunity slot is null because the opportunity API already exists.
            InitialiseApis(activityExportSetting, companyExportSetting, contactExportSetting, groupExportSetting, historyExportSetting, noteExportSetting, null, null);

            return _opportunities;
        }

        /// <summary>
        /// Takes only an export setting. The product API has no link types and no custom fields.
        /// </summary>
        public QuaberiaActProductApi GetQuaberiaActProductApi(ExportSetting exportSetting)
        {
            FreeApiResources();

            // Like every other API built here, it gets the shared framework, log, truth object and
            // workflow id.
            _products = new QuaberiaActProductApi(_actFramework, _log, _truth, _activeWorkflowId, exportSetting);

            // Siblings are still built and wired, each with a null export setting, because the
            // product API is wired to none and others expect non-null fields.
            InitialiseApis(null, null, null, null, null, null, null, null);

            return _products;
        }

        /// <summary>
        /// The modify-date getters read the working timestamp of the API built by the last Get or
        /// InitialiseApis call. They throw a NullReferenceException if called before any Get or
        /// after FreeApiResources.
        /// </summary>
        public DateTime GetActivityRecordModifyDateTime()
        {
            // After a Get for another kind, this reads the activity sibling that InitialiseApis
            // built, not an API the caller configured.
            return _activities.WorkingLastDateTimeModified;
        }

        public DateTime GetContactRecordModifyDateTime()
        {
            // Reads whichever contact API the last Get left in _contacts.
            return _contacts.WorkingLastDateTimeModified;
        }

        public DateTime GetCompanyRecordModifyDateTime()
        {
            // Reads whichever company API the last Get left in _companies, whether the caller
            // configured it or InitialiseApis built it as a sibling.
            return _companies.WorkingLastDateTimeModified;
        }

        /// <summary>
        /// Divisions keep their own timestamp separate from the companies timestamp.
        /// </summary>
        public DateTime GetCompanyDivisionRecordModifyDateTime()
        {
            return _companies.WorkingLastDateTimeModifiedDivisions;
        }

        public DateTime GetGroupRecordModifyDateTime()
        {
            // Reads whichever group API the last Get left in _groups.
            return _groups.WorkingLastDateTimeModified;
        }

        /// <summary>
        /// Subgroups keep their own timestamp separate from the groups timestamp.
        /// </summary>
        public DateTime GetSubGroupRecordModifyDateTime()
        {
            return _groups.WorkingLastDateTimeModifiedSubGroups;

        }

        public DateTime GetHistoryRecordModifyDateTime()
        {
            // Reads whichever history API the last Get left in _histories.
            return _histories.WorkingLastDateTimeModified;
        }

        public DateTime GetNoteRecordModifyDateTime()
        {
            // Reads whichever note API the last Get left in _notes.
            return _notes.WorkingLastDateTimeModified;
        }

        public DateTime GetOpportunityRecordModifyDateTime()
        {
            // Reads whichever opportunity API the last Get left in _opportunities.
            return _opportunities.WorkingLastDateTimeModified;
        }

        public DateTime GetOpportunityProductRecordModifyDateTime()
        {
            // Unless the last Get was GetQuaberiaActOpportunityApi, this reads the sibling built
            // with null custom fields.
            return _opportunityProducts.WorkingLastDateTimeModified;
        }

        public DateTime GetProductRecordModifyDateTime()
        {
            // Unless the last Get was GetQuaberiaActProductApi, this reads the sibling built with
            // a null export setting.
            return _products.WorkingLastDateTimeModified;
        }
        #endregion
    }
}
