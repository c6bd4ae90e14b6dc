/*
 * Maps Act companies to and from the exchange Company object and keeps their linked records in
 * step. Reading builds a Company field by field from TBL_COMPANY columns, then fills contact,
 * activity, opportunity, history and note links through the linked APIs, resolves the record
 * manager, walks divisions recursively and adds the configured custom fields. Writing runs in two
 * stages: PopulateActTypeFromQuaberiaType sets fields, opportunities, record manager, division
 * parents and custom fields, and PopulateActTypeFromQuaberiaTypeAfterUpdate attaches contacts,
 * activities, histories and notes once the company has been saved. Export settings come from the
 * constructor and linked APIs from the setters, and division retrieval briefly swaps the shared
 * export setting while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Act.Objects;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.ComponentModel;
using Act.Framework.Lookups;
using Act.Framework.Activities;

namespace Quaberia.Act.Act2010.QuaberiaApi
{
    public class QuaberiaActCompanyApi : QuaberiaActApiSearchableBase<Objects.Company, Objects.CompanyLink, global::Act.Framework.Companies.Company, CompanyList>
    {
        /// <summary>
        /// Column keys used by both mapping directions, so each field is named once here and read
        /// or written through the same constant; CompanyId, CompanyEditDate and CompanyName are
        /// also handed to the base constructor.
        /// </summary>
        private const string CompanyName = "TBL_COMPANY.NAME";
        private const string CompanyPhone = "TBL_COMPANY.BUSINESS_PHONE";
        private const string CompanyFax = "TBL_COMPANY.FAX_PHONE";
        private const string CompanyTollFree = "TBL_COMPANY.TOLL-FREE_PHONE";
        private const string CompanyWebsite = "TBL_COMPANY.WEBADDRESS";
        private const string CompanyTicker = "TBL_COMPANY.TICKERSYMBOL";
        private const string CompanyDescription = "TBL_COMPANY.DESCRIPTION";
        private const string CompanyAddress1 = "TBL_COMPANY.BUSINESS_LINE1";
        private const string CompanyAddress2 = "TBL_COMPANY.BUSINESS_LINE2";
        private const string CompanyCity = "TBL_COMPANY.BUSINESS_CITY";
        /// <summary>
        /// The County constants carry the STATE columns, so the exchange County properties hold
        /// whatever Act stores as the business, billing or shipping state.
        /// </summary>
        private const string CompanyCounty = "TBL_COMPANY.BUSINESS_STATE";
        private const string CompanyPost = "TBL_COMPANY.BUSINESS_POSTALCODE";
        private const string CompanyCountry = "TBL_COMPANY.BUSINESS_COUNTRYNAME";
        private const string CompanyStatus = "TBL_COMPANY.CATEGORY";
        private const string CompanyReferredBy = "TBL_COMPANY.REFERREDBY";
        private const string CompanyIndustry = "TBL_COMPANY.INDUSTRY";
        private const string CompanyBillingAddress1 = "TBL_COMPANY.BILLING_LINE1";
        private const string CompanyBillingAddress2 = "TBL_COMPANY.BILLING_LINE2";
        private const string CompanyBillingCity = "TBL_COMPANY.BILLING_CITY";
        private const string CompanyBillingCounty = "TBL_COMPANY.BILLING_STATE";
        private const string CompanyBillingPost = "TBL_COMPANY.BILLING_POSTALCODE";
        private const string CompanyBillingCountry = "TBL_COMPANY.BILLING_COUNTRYNAME";
        private const string CompanyShippingAddress1 = "TBL_COMPANY.SHIPPING_LINE1";
        private const string CompanyShippingAddress2 = "TBL_COMPANY.SHIPPING_LINE2";
        private const string CompanyShippingCity = "TBL_COMPANY.SHIPPING_CITY";
        private const string CompanyShippingCounty = "TBL_COMPANY.SHIPPING_STATE";
        private const string CompanyShippingPost = "TBL_COMPANY.SHIPPING_POSTALCODE";
        private const string CompanyShippingCountry = "TBL_COMPANY.SHIPPING_COUNTRYNAME";
        private const string CompanyRegion = "TBL_COMPANY.REGION";
        private const string CompanyTerritory = "TBL_COMPANY.TERRITORY";
        private const string CompanyDivision = "TBL_COMPANY.DIVISION";
        /// <summary>
        /// Revenue and NumberOfEmployees are mapped as nullable decimal and nullable int; every
        /// other built-in constant here is mapped as a string.
        /// </summary>
        private const string CompanyRevenue = "TBL_COMPANY.REVENUE";
        private const string CompanyNumberOfEmployees = "TBL_COMPANY.NUMEMPLOYEES";
        private const string CompanySicCode = "TBL_COMPANY.SICCODE";
        private const string CompanyEditDate = "TBL_COMPANY.EDITDATE";
        private const string CompanyId = "TBL_COMPANY.COMPANYID";

        /// <summary>
        /// Peer APIs used to map each kind of linked record; they are only set through the
        /// write-only properties below, never in the constructor.
        /// </summary>
        private QuaberiaActGroupApi _quaberiaActGroupApi;
        private QuaberiaActContactApi _quaberiaActContactApi;
        private QuaberiaActNoteApi _quaberiaActNoteApi;
        private QuaberiaActActivityApi _quaberiaActActivityApi;
        private QuaberiaActHistoryApi _quaberiaActHistoryApi;
        private QuaberiaActOpportunityApi _quaberiaActOpportunityApi;
        /// <summary>
        /// Names of extra company fields to export as custom fields when reading; null means no
        /// custom fields are added to the exported Company.
        /// </summary>
        private string[] _companyExportCustomFields;
        /// <summary>
        /// One setting per linked record kind, passed to the base link helpers; each defaults to
        /// None in the constructor.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _noteExportSetting;
        private LinkedExportTypeEnum _activityExportSetting;
        private LinkedExportTypeEnum _historyExportSetting;
        private LinkedExportTypeEnum _opportunityExportSetting;
        /// <summary>
        /// Settings for exporting child companies as divisions; when null or its LinkExportType is
        /// None, RetrieveQuaberiaCompanyLinksFromActLinks does nothing.
        /// </summary>
        private LinkedExportSetting _divisionCompanyExportSetting;

        /// <summary>
        /// The linked APIs are write-only and are wired up after construction.
        /// PopulateQuaberiaTypeFromActType and PopulateActTypeFromQuaberiaType use the contact API
        /// without a null check, and the other APIs are passed into the link helpers. All of them
        /// must be assigned before any company is mapped.
        /// </summary>
        internal QuaberiaActContactApi QuaberiaActContactApi
        {
            set
            {
                _quaberiaActContactApi = value;
            }
        }

        internal QuaberiaActGroupApi QuaberiaActGroupApi
        {
            set
            {
                _quaberiaActGroupApi = value;
            }
        }

        internal QuaberiaActNoteApi QuaberiaActNoteApi
        {
            set
            {
                _quaberiaActNoteApi = value;
            }
        }

        internal QuaberiaActActivityApi QuaberiaActActivityApi
        {
            set
            {
                _quaberiaActActivityApi = value;
            }
        }

        internal QuaberiaActHistoryApi QuaberiaActHistoryApi
        {
            set
            {
                _quaberiaActHistoryApi = value;
            }
        }

        internal QuaberiaActOpportunityApi QuaberiaActOpportunityApi
        {
            set
            {
                _quaberiaActOpportunityApi = value;
            }
        }

        /// <summary>
        /// Obtain the last modified date of the division exprot setting.
        /// </summary>
        /// <remarks>
        /// This is a secondary last modified date.
        /// </remarks>
        public DateTime WorkingLastDateTimeModifiedDivisions
        {
            // Reads the division setting directly, so this getter requires a division setting to
            // have been passed to the constructor. The value is only refreshed after
            // RetrieveQuaberiaCompanyLinksFromActLinks has copied the working state back into it.
            get
            {
                return _divisionCompanyExportSetting.DateTimeModified;
            }
        }

        /// <summary>
        /// The base receives the company field descriptors by casting the Companies manager to
        /// EntityManager, plus the id, edit-date and name column keys; all linked settings are
        /// optional and default to None or null.
        /// </summary>
        internal QuaberiaActCompanyApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] companyExportCustomFields, 
            Quaberia.Act.Act2010.QuaberiaApi.Settings.ExportSetting exportSetting, Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportSetting divisionCompanyExportSetting = null,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum noteExportSetting = LinkedExportTypeEnum.None,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum activityExportSetting = LinkedExportTypeEnum.None,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum historyExportSetting = LinkedExportTypeEnum.None,
            Quaberia.Act.Act2010.QuaberiaApi.Settings.LinkedExportTypeEnum opportunityExportSetting = LinkedExportTypeEnum.None)
            : base(actFramework, log, truth, activeWorkflowId, ((global::Act.Framework.Entities.EntityManager)actFramework.Companies).GetFieldDescriptors(), exportSetting, CompanyId, CompanyEditDate, CompanyName)
        {
            // Only stores settings; no Act calls are made here beyond the descriptor lookup in the
            // base call.
            this._companyExportCustomFields = companyExportCustomFields;
            this._contactExportSetting = contactExportSetting;
            this._divisionCompanyExportSetting = divisionCompanyExportSetting;
            this._groupExportSetting = groupExportSetting;
            this._noteExportSetting = noteExportSetting;
            this._activityExportSetting = activityExportSetting;
            this._historyExportSetting = historyExportSetting;
            this._opportunityExportSetting = opportunityExportSetting;
        }

        protected override global::Act.Framework.Companies.Company CreateNewActType(Objects.Company quaberiaType)
        {
            // The exchange object is not used here. A blank Act company is created, and the caller
            // fills it through PopulateActTypeFromQuaberiaType.
            return _actFramework.Companies.CreateCompany();
        }

        protected override void DeleteActType(global::Act.Framework.Companies.Company actType)
        {
            _actFramework.Companies.DeleteCompany(actType);
        }

        public override string GetNameFromActType(global::Act.Framework.Companies.Company actType)
        {
            return actType.Name;
        }

        /// <summary>
        /// Reads the sub-companies of the given company; UpdateAndRetrieveNewCompanyLinks uses it
        /// as the current set of children to compare against.
        /// </summary>
        internal CompanyList GetChildCompanies(global::Act.Framework.Companies.Company actCompany)
        {
            return this._actFramework.Companies.GetSubCompanies(actCompany, null);
        }

        /// <summary>
        /// Fills the exchange division list from the Act company's sub-companies, then recurses
        /// into each division that resolves to an existing Act company so nested divisions are
        /// filled too. Every entry in the list must be a Company or a CompanyLink, because the
        /// recursive call casts to one or the other.
        /// </summary>
        private void RetrieveQuaberiaCompanyLinksFromActLinks(global::Act.Framework.Companies.Company actCompany, List<Objects.BaseActObject> quaberiaCompanyDivisions)
        {
            // The guard stops the recursion: a company with no sub-companies, or a missing or None
            // division setting, adds nothing and returns.
            if (_divisionCompanyExportSetting != null && _divisionCompanyExportSetting.LinkExportType != LinkedExportTypeEnum.None && actCompany.HasSubCompanies)
            {

                // The lambda defers the sub-company read until the base helper asks for the
                // children.
                Func<CompanyList> retrieveChildEntitiesFunction = () => { return this._actFramework.Companies.GetSubCompanies(actCompany, null); };
                // The shared _exportSetting is swapped for the division setting so the base helper
                // applies division rules, then restored; an exception from the helper would skip
                // the restore.
                var temporaryExportSetting = _exportSetting;
                _exportSetting = _divisionCompanyExportSetting;
                this.RetrieveQuaberiaLinksFromActLinks<Objects.Company, Objects.CompanyLink, global::Act.Framework.Companies.Company,
                    CompanyList, CompanyList>(quaberiaCompanyDivisions, this, retrieveChildEntitiesFunction, _divisionCompanyExportSetting.LinkExportType);
                // The working export type and modified time are copied into the division setting
                // before the outer setting is put back, so WorkingLastDateTimeModifiedDivisions
                // reports the latest division value.
                _divisionCompanyExportSetting.ExportType = _exportSetting.ExportType;
                _divisionCompanyExportSetting.DateTimeModified = _exportSetting.DateTimeModified;
                _exportSetting = temporaryExportSetting;

                // Recursion happens after the restore, so each nested level repeats the swap and
                // copy-back on its own.
                foreach (BaseActObject quaberiaCompanyDivision in quaberiaCompanyDivisions)
                {
                    Guid id;
                    // Divisions whose UniqueId is not a valid Act id are skipped, and so are ids
                    // that no longer resolve to a company.
                    if (QuaberiaActCompanyApi.IsValidActId(quaberiaCompanyDivision.UniqueId, out id))
                    {
                        global::Act.Framework.Companies.Company actCompanyDivision = GetActTypeById(id);
                        if (actCompanyDivision != null)
                        {
                            // A division returned as a full Company or as a CompanyLink both
                            // expose Divisions, so the nested list is taken from whichever type
                            // the entry is.
                            this.RetrieveQuaberiaCompanyLinksFromActLinks(actCompanyDivision, (
                                quaberiaCompanyDivision is Objects.Company ? ((Objects.Company)quaberiaCompanyDivision).Divisions : ((Objects.CompanyLink)quaberiaCompanyDivision).Divisions));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the division hierarchy: the base helper reconciles the exchange division list
        /// with the current sub-companies and returns ids to attach, each is parented to this
        /// company, and then every division with a valid Act id is processed the same way. Unlike
        /// retrieval, this walk has no export-setting guard.
        /// </summary>
        private void UpdateAndRetrieveNewCompanyLinks(global::Act.Framework.Companies.Company actCompany, List<Objects.BaseActObject> quaberiaCompanyDivisions)
        {
            // The string "company" is the entity name passed to the helper, and GetChildCompanies
            // supplies the current sub-companies for the comparison.
            List<Guid> validParentIds = this.UpdateAndRetrieveNewLinks<Objects.Company, Objects.CompanyLink, global::Act.Framework.Companies.Company,
                CompanyList, CompanyList>("company", quaberiaCompanyDivisions, this, () => { return this.GetChildCompanies(actCompany); });
            // Each returned id is treated as a company that should sit under actCompany.
            foreach (Guid id in validParentIds)
            {
                global::Act.Framework.Companies.Company actParentCompany = GetActTypeById(id);
                // Ids that do not resolve, or for which IsValidParent(actParentCompany,
                // actCompany) returns false, are left unchanged rather than failing the whole
                // update.
                if (actParentCompany != null && this._actFramework.Companies.IsValidParent(actParentCompany, actCompany))
                {
                    // Any existing parent is cleared before the new one is set, and Update then
                    // saves that change on the child company itself, separately from saving
                    // actCompany.
                    actParentCompany.ClearParent();
                    actParentCompany.SetParent(actCompany);
                    actParentCompany.Update();
                }
            }

            // Recurses in the same way as retrieval, so entries must be Company or CompanyLink,
            // and invalid or unknown ids are skipped.
            foreach (BaseActObject quaberiaCompanyDivision in quaberiaCompanyDivisions)
            {
                Guid id;
                if (QuaberiaActCompanyApi.IsValidActId(quaberiaCompanyDivision.UniqueId, out id))
                {
                    global::Act.Framework.Companies.Company actCompanyDivision = GetActTypeById(id);
                    if (actCompanyDivision != null)
                    {
                        this.UpdateAndRetrieveNewCompanyLinks(actCompanyDivision, (
                            quaberiaCompanyDivision is Objects.Company ? ((Objects.Company)quaberiaCompanyDivision).Divisions : ((Objects.CompanyLink)quaberiaCompanyDivision).Divisions));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new exchange Company from an Act company: built-in fields first, then links to
        /// other record kinds, the record manager, divisions and finally custom fields.
        /// </summary>
        protected override Objects.Company PopulateQuaberiaTypeFromActType(global::Act.Framework.Companies.Company actType)
        {
            Objects.Company rtnVal = new global::Quaberia.Act.Objects.Company();
            // Each call passes a getter and setter on the new object; the last argument is true
            // throughout this method and false in PopulateActTypeFromQuaberiaType, which is the
            // only difference between the two field lists.
            this.MapQuaberiaValueToActValue<string>(actType, CompanyName, true,
                delegate () { return rtnVal.CompanyName; },
                delegate (string value) { rtnVal.CompanyName = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyPhone, true,
                delegate () { return rtnVal.Phone; },
                delegate (string value) { rtnVal.Phone = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyFax, true,
                delegate () { return rtnVal.Fax; },
                delegate (string value) { rtnVal.Fax = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTollFree, true,
                delegate () { return rtnVal.TollFree; },
                delegate (string value) { rtnVal.TollFree = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyWebsite, true,
                delegate () { return rtnVal.Website; },
                delegate (string value) { rtnVal.Website = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTicker, true,
                delegate () { return rtnVal.Ticker; },
                delegate (string value) { rtnVal.Ticker = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyDescription, true,
                delegate () { return rtnVal.Description; },
                delegate (string value) { rtnVal.Description = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyAddress1, true,
                delegate () { return rtnVal.Address1; },
                delegate (string value) { rtnVal.Address1 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyAddress2, true,
                delegate () { return rtnVal.Address2; },
                delegate (string value) { rtnVal.Address2 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCity, true,
                delegate () { return rtnVal.City; },
                delegate (string value) { rtnVal.City = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCounty, true,
                delegate () { return rtnVal.County; },
                delegate (string value) { rtnVal.County = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyPost, true,
                delegate () { return rtnVal.Post; },
                delegate (string value) { rtnVal.Post = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCountry, true,
                delegate () { return rtnVal.Country; },
                delegate (string value) { rtnVal.Country = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyStatus, true,
                delegate () { return rtnVal.Status; },
                delegate (string value) { rtnVal.Status = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyReferredBy, true,
                delegate () { return rtnVal.ReferredBy; },
                delegate (string value) { rtnVal.ReferredBy = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyIndustry, true,
                delegate () { return rtnVal.Industry; },
                delegate (string value) { rtnVal.Industry = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingAddress1, true,
                delegate () { return rtnVal.BillingAddress1; },
                delegate (string value) { rtnVal.BillingAddress1 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingAddress2, true,
                delegate () { return rtnVal.BillingAddress2; },
                delegate (string value) { rtnVal.BillingAddress2 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCity, true,
                delegate () { return rtnVal.BillingCity; },
                delegate (string value) { rtnVal.BillingCity = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCounty, true,
                delegate () { return rtnVal.BillingCounty; },
                delegate (string value) { rtnVal.BillingCounty = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingPost, true,
                delegate () { return rtnVal.BillingPost; },
                delegate (string value) { rtnVal.BillingPost = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCountry, true,
                delegate () { return rtnVal.BillingCountry; },
                delegate (string value) { rtnVal.BillingCountry = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingAddress1, true,
                delegate () { return rtnVal.ShippingAddress1; },
                delegate (string value) { rtnVal.ShippingAddress1 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingAddress2, true,
                delegate () { return rtnVal.ShippingAddress2; },
                delegate (string value) { rtnVal.ShippingAddress2 = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCity, true,
                delegate () { return rtnVal.ShippingCity; },
                delegate (string value) { rtnVal.ShippingCity = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCounty, true,
                delegate () { return rtnVal.ShippingCounty; },
                delegate (string value) { rtnVal.ShippingCounty = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingPost, true,
                delegate () { return rtnVal.ShippingPost; },
                delegate (string value) { rtnVal.ShippingPost = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCountry, true,
                delegate () { return rtnVal.ShippingCountry; },
                delegate (string value) { rtnVal.ShippingCountry = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyRegion, true,
                delegate () { return rtnVal.Region; },
                delegate (string value) { rtnVal.Region = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTerritory, true,
                delegate () { return rtnVal.Territory; },
                delegate (string value) { rtnVal.Territory = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyDivision, true,
                delegate () { return rtnVal.Division; },
                delegate (string value) { rtnVal.Division = value; }, rtnVal, true);
            // Revenue and employee count use nullable types so a blank Act value can stay null
            // rather than become zero.
            this.MapQuaberiaValueToActValue<Nullable<Decimal>>(actType, CompanyRevenue, true,
                delegate () { return rtnVal.Revenue; },
                delegate (Nullable<Decimal> value) { rtnVal.Revenue = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<Nullable<int>>(actType, CompanyNumberOfEmployees, true,
                delegate () { return rtnVal.NumberOfEmployees; },
                delegate (Nullable<int> value) { rtnVal.NumberOfEmployees = value; }, rtnVal, true);
            this.MapQuaberiaValueToActValue<string>(actType, CompanySicCode, true,
                delegate () { return rtnVal.SicCode; },
                delegate (string value) { rtnVal.SicCode = value; }, rtnVal, true);

            // Each linked kind is read through its own API and export setting; the lambdas defer
            // GetActRecords(actType) until the helper needs the records, and a null API would fail
            // here.
            this.RetrieveQuaberiaLinksFromActLinks<Objects.Contact, Objects.ContactLink, global::Act.Framework.Contacts.Contact, global::Act.Framework.Contacts.ContactList, global::Act.Framework.Contacts.ContactList>(rtnVal.Contacts, _quaberiaActContactApi, () => { return _quaberiaActContactApi.GetActRecords(actType); }, _contactExportSetting);
            this.RetrieveQuaberiaLinksFromActLinks<Objects.Activity, Objects.Link, global::Act.Framework.Activities.Activity, global::Act.Framework.Activities.ActivityList, global::Act.Framework.Activities.ActivityList>(rtnVal.Activities, _quaberiaActActivityApi, () => { return _quaberiaActActivityApi.GetActRecords(actType); }, _activityExportSetting);
            this.RetrieveQuaberiaLinksFromActLinks<Objects.Opportunity, Objects.OpportunityLink, global::Act.Framework.Opportunities.Opportunity, global::Act.Framework.Opportunities.OpportunityList, global::Act.Framework.Opportunities.OpportunityList>(rtnVal.Opportunities, _quaberiaActOpportunityApi, () => { return _quaberiaActOpportunityApi.GetActRecords(actType); }, _opportunityExportSetting);
            this.RetrieveQuaberiaLinksFromActLinks<Objects.History, Objects.Link, global::Act.Framework.Histories.History, global::Act.Framework.Histories.HistoryList, global::Act.Framework.Histories.HistoryList>(rtnVal.History, _quaberiaActHistoryApi, () => { return _quaberiaActHistoryApi.GetActRecords(actType); }, _historyExportSetting);
            this.RetrieveQuaberiaLinksFromActLinks<Objects.Note, Objects.Link, global::Act.Framework.Notes.Note, global::Act.Framework.Notes.NoteList, global::Act.Framework.Notes.NoteList>(rtnVal.Notes, _quaberiaActNoteApi, () => { return _quaberiaActNoteApi.GetActRecords(actType); }, _noteExportSetting);
            // The record manager is passed as a getter on RecordManagerID and a setter for a
            // ContactLink, with "Record Manager" as its label and true as the final flag, as for
            // the fields above.
            this._quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => { return actType.RecordManagerID; }, null, () => { return rtnVal.RecordManager; }, (Objects.ContactLink contactLink) => { rtnVal.RecordManager = contactLink; }, rtnVal, "Record Manager", true);

            // Divisions are filled last among the links because this call swaps the shared export
            // setting while it runs.
            this.RetrieveQuaberiaCompanyLinksFromActLinks(actType, rtnVal.Divisions);

            // This checks for CustomFields in the Company and sets them accordingly
            if (this._companyExportCustomFields != null)
            {
                // One CustomField is created for each configured name, in configuration order, and
                // added whatever value the mapping leaves in it.
                foreach (String companyCustomFieldName in this._companyExportCustomFields)
                {
                    Objects.CustomField quaberiaCompanyCustomField = new Objects.CustomField();
                    quaberiaCompanyCustomField.Name = companyCustomFieldName;
                    // The false third argument differs from the built-in fields, where it is true;
                    // the name here comes from configuration rather than a TBL_COMPANY constant.
                    this.MapQuaberiaValueToActValue<string>(actType, companyCustomFieldName, false, 
                        delegate() { return quaberiaCompanyCustomField.Value; },
                        delegate(String value) { quaberiaCompanyCustomField.Value = value; }, 
                        quaberiaCompanyCustomField, true);
                    rtnVal.CustomFields.Add(quaberiaCompanyCustomField);
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Writes exchange values onto an Act company before it is saved: fields, opportunities,
        /// record manager, division parents and custom fields. Contacts, activities, histories and
        /// notes wait for PopulateActTypeFromQuaberiaTypeAfterUpdate.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaType(global::Act.Framework.Companies.Company actType, Objects.Company quaberiaType)
        {
            // Same field list and order as the read direction, with false as the final argument.
            this.MapQuaberiaValueToActValue<string>(actType, CompanyName, true,
                delegate () { return quaberiaType.CompanyName; },
                delegate (string value) { quaberiaType.CompanyName = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyPhone, true,
                delegate () { return quaberiaType.Phone; },
                delegate (string value) { quaberiaType.Phone = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyFax, true,
                delegate () { return quaberiaType.Fax; },
                delegate (string value) { quaberiaType.Fax = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTollFree, true,
                delegate () { return quaberiaType.TollFree; },
                delegate (string value) { quaberiaType.TollFree = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyWebsite, true,
                delegate () { return quaberiaType.Website; },
                delegate (string value) { quaberiaType.Website = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTicker, true,
                delegate () { return quaberiaType.Ticker; },
                delegate (string value) { quaberiaType.Ticker = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyDescription, true,
                delegate () { return quaberiaType.Description; },
                delegate (string value) { quaberiaType.Description = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyAddress1, true,
                delegate () { return quaberiaType.Address1; },
                delegate (string value) { quaberiaType.Address1 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyAddress2, true,
                delegate () { return quaberiaType.Address2; },
                delegate (string value) { quaberiaType.Address2 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCity, true,
                delegate () { return quaberiaType.City; },
                delegate (string value) { quaberiaType.City = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCounty, true,
                delegate () { return quaberiaType.County; },
                delegate (string value) { quaberiaType.County = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyPost, true,
                delegate () { return quaberiaType.Post; },
                delegate (string value) { quaberiaType.Post = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyCountry, true,
                delegate () { return quaberiaType.Country; },
                delegate (string value) { quaberiaType.Country = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyStatus, true,
                delegate () { return quaberiaType.Status; },
                delegate (string value) { quaberiaType.Status = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyReferredBy, true,
                delegate () { return quaberiaType.ReferredBy; },
                delegate (string value) { quaberiaType.ReferredBy = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyIndustry, true,
                delegate () { return quaberiaType.Industry; },
                delegate (string value) { quaberiaType.Industry = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingAddress1, true,
                delegate () { return quaberiaType.BillingAddress1; },
                delegate (string value) { quaberiaType.BillingAddress1 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingAddress2, true,
                delegate () { return quaberiaType.BillingAddress2; },
                delegate (string value) { quaberiaType.BillingAddress2 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCity, true,
                delegate () { return quaberiaType.BillingCity; },
                delegate (string value) { quaberiaType.BillingCity = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCounty, true,
                delegate () { return quaberiaType.BillingCounty; },
                delegate (string value) { quaberiaType.BillingCounty = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingPost, true,
                delegate () { return quaberiaType.BillingPost; },
                delegate (string value) { quaberiaType.BillingPost = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyBillingCountry, true,
                delegate () { return quaberiaType.BillingCountry; },
                delegate (string value) { quaberiaType.BillingCountry = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingAddress1, true,
                delegate () { return quaberiaType.ShippingAddress1; },
                delegate (string value) { quaberiaType.ShippingAddress1 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingAddress2, true,
                delegate () { return quaberiaType.ShippingAddress2; },
                delegate (string value) { quaberiaType.ShippingAddress2 = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCity, true,
                delegate () { return quaberiaType.ShippingCity; },
                delegate (string value) { quaberiaType.ShippingCity = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCounty, true,
                delegate () { return quaberiaType.ShippingCounty; },
                delegate (string value) { quaberiaType.ShippingCounty = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingPost, true,
                delegate () { return quaberiaType.ShippingPost; },
                delegate (string value) { quaberiaType.ShippingPost = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyShippingCountry, true,
                delegate () { return quaberiaType.ShippingCountry; },
                delegate (string value) { quaberiaType.ShippingCountry = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyRegion, true,
                delegate () { return quaberiaType.Region; },
                delegate (string value) { quaberiaType.Region = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyTerritory, true,
                delegate () { return quaberiaType.Territory; },
                delegate (string value) { quaberiaType.Territory = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanyDivision, true,
                delegate () { return quaberiaType.Division; },
                delegate (string value) { quaberiaType.Division = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<Nullable<Decimal>>(actType, CompanyRevenue, true,
                delegate () { return quaberiaType.Revenue; },
                delegate (Nullable<Decimal> value) { quaberiaType.Revenue = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<Nullable<int>>(actType, CompanyNumberOfEmployees, true,
                delegate () { return quaberiaType.NumberOfEmployees; },
                delegate (Nullable<int> value) { quaberiaType.NumberOfEmployees = value; }, quaberiaType, false);
            this.MapQuaberiaValueToActValue<string>(actType, CompanySicCode, true,
                delegate () { return quaberiaType.SicCode; },
                delegate (string value) { quaberiaType.SicCode = value; }, quaberiaType, false);


            // Opportunities are the one linked kind handled before the save; the helper compares
            // the exchange list with the company's current static opportunities and returns the
            // ids to link.
            var newOpportunityIds = this.UpdateAndRetrieveNewLinks<Quaberia.Act.Objects.Opportunity, Quaberia.Act.Objects.OpportunityLink, global::Act.Framework.Opportunities.Opportunity, global::Act.Framework.Opportunities.OpportunityList, global::Act.Framework.Opportunities.OpportunityList>("opportunity", quaberiaType.Opportunities, this._quaberiaActOpportunityApi, () => { return actType.GetStaticOpportunities(null); });
            // The returned ids are applied in one UpdateOpportunities call; an empty result still
            // makes the call, with an empty array.
            actType.UpdateOpportunities(newOpportunityIds.ToArray(), null);

            // The record manager mapping runs first with false as the final flag; the explicit
            // assignment below then sets the Act user from the link's id.
            this._quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => { return actType.RecordManagerID; }, null, () => { return quaberiaType.RecordManager; }, (Objects.ContactLink contactLink) => { quaberiaType.RecordManager = contactLink; }, quaberiaType, "Record Manager", false);

            // Try to retrieve the Guid and match the record manager
            Guid newRecordManagerId = Guid.Empty;
            // If there is no RecordManager link or its UniqueId is not a valid Act id, the
            // company's record manager is left as it was.
            if ((quaberiaType.RecordManager != null) && (IsValidActId(quaberiaType.RecordManager.UniqueId, out newRecordManagerId)))
            {
                actType.SetRecordManager(this._actFramework.Users.GetUser(newRecordManagerId));
            }


            // Division errors are caught so the custom fields below are still applied; parent
            // changes already saved before the error stay in place.
            try
            {
                this.UpdateAndRetrieveNewCompanyLinks(actType, quaberiaType.Divisions);
            }
            catch (Exception ex)
            {
                // The failure becomes an error Message on the exchange object, carrying the
                // exception text, instead of propagating to the caller.
                quaberiaType.Messages.Add(new Message()
                {
                    Type = Message.MessageType.Error,
                    Description = String.Format("An error occurred while setting one or more of ther divisions : {0}", ex.Message)
                });
            }

            // This checks for CustomFields in the Company and sets them accordingly
            foreach (Objects.CustomField quaberiaCompanyCustomField in quaberiaType.CustomFields)
            {
                // Unlike the read side, names come from the exchange object's own CustomFields, so
                // any field it carries is written, not only the configured export names.
                this.MapQuaberiaValueToActValue<string>(actType, quaberiaCompanyCustomField.Name, false,
                delegate () { return quaberiaCompanyCustomField.Value; },
                delegate (string value) { quaberiaCompanyCustomField.Value = value; }, quaberiaCompanyCustomField, false);
            }

        }

        /// <summary>
        /// Contacts, activities, histories and notes are linked once the company has been saved: contacts and activities by the
        /// assignment, which looks the company up by its id, and histories and notes by the company link put on each before it is saved.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaTypeAfterUpdate(global::Act.Framework.Companies.Company actType, Objects.Company quaberiaType)
        {
            // Contact links are reconciled against the company's current static contacts; the
            // returned ids are the contacts still to be attached.
            var newContactIds = this.UpdateAndRetrieveNewLinks<Quaberia.Act.Objects.Contact, Quaberia.Act.Objects.ContactLink, global::Act.Framework.Contacts.Contact, global::Act.Framework.Contacts.ContactList, global::Act.Framework.Contacts.ContactList>("contact", quaberiaType.Contacts, this._quaberiaActContactApi, () => { return actType.GetStaticContacts(null); });
            // The contact API's AssignType is given this company API and the company id, with
            // callbacks that read and replace the company's static contact list and resolve
            // contact ids into a ContactList.
            this._quaberiaActContactApi.AssignType<Objects.Company, global::Act.Framework.Companies.Company, global::Act.Framework.Companies.CompanyList>(this, actType.ID, newContactIds,
                            (global::Act.Framework.Companies.Company actCompany) => { return actCompany.GetStaticContacts(null); },
                            (global::Act.Framework.Companies.Company actCompany, global::Act.Framework.Contacts.ContactList contactList) => { actCompany.SetStaticContacts(contactList); },
                            (Guid[] contactIds) => { return _actFramework.Contacts.GetContactsByID(null, contactIds); });

            // Activities, histories and notes keep their company list on the linked record itself.
            // For activities, AssignType adds actType.ID to each new record's company list, rather than
            // changing the company; histories and notes add it themselves from the company link.
            var newActivityIds = this.UpdateAndRetrieveNewLinks<Quaberia.Act.Objects.Activity, Quaberia.Act.Objects.Link, global::Act.Framework.Activities.Activity, global::Act.Framework.Activities.ActivityList, global::Act.Framework.Activities.ActivityList>("activity", quaberiaType.Activities, this._quaberiaActActivityApi, () => {return _actFramework.Activities.GetActivitiesForCompany(actType, default(global::Act.Framework.Activities.FirstInstanceRestriction)); });
            // Here the company API's own AssignType is used, with callbacks on the activity's
            // company list and GetCompaniesWithId to turn company ids back into a CompanyList.
            this.AssignType<Objects.Activity, global::Act.Framework.Activities.Activity, global::Act.Framework.Activities.ActivityList>(this._quaberiaActActivityApi, newActivityIds, actType.ID,
                            (global::Act.Framework.Activities.Activity activity) => { return activity.GetCompanies(); },
                            (global::Act.Framework.Activities.Activity activity, global::Act.Framework.Companies.CompanyList companyList) => { activity.SetCompanies(companyList); },
                            (Guid[] companyIds) => { return GetCompaniesWithId(companyIds); } );

            // Each history and note is given a link to the company, which its own update makes.
            foreach (var history in quaberiaType.History)
                if (history is Objects.History h && !h.ShareWithCompanies.Exists(l => l.UniqueId == actType.ID.ToString())) h.ShareWithCompanies.Add(new CompanyLink { UniqueId = actType.ID.ToString() });
            // Only full History or Note objects get the link; plain Link entries are skipped, and
            // the Exists check stops a second link to the same company id being added on repeated
            // runs.
            foreach (var note in quaberiaType.Notes)
                if (note is Objects.Note n && !n.ShareWithCompanies.Exists(l => l.UniqueId == actType.ID.ToString())) n.ShareWithCompanies.Add(new CompanyLink { UniqueId = actType.ID.ToString() });

            // The company's current histories are read as the existing set; because the links were
            // added above, updates made through the history API carry this company with them.
            var newHistoryIds = this.UpdateAndRetrieveNewLinks<Quaberia.Act.Objects.History, Quaberia.Act.Objects.Link, global::Act.Framework.Histories.History, global::Act.Framework.Histories.HistoryList, global::Act.Framework.Histories.HistoryList>("history", quaberiaType.History, this._quaberiaActHistoryApi, () => { return this._actFramework.Histories.GetHistories(null, actType, default(AggregationType), null, true); });
            // The history's CompanyList property is read and replaced as a whole, so the setter
            // receives the full list with this company added.
            this.AssignType<Objects.History, global::Act.Framework.Histories.History, global::Act.Framework.Histories.HistoryList>(this._quaberiaActHistoryApi, newHistoryIds, actType.ID,
                            (global::Act.Framework.Histories.History history) => { return history.CompanyList; },
                            (global::Act.Framework.Histories.History history, global::Act.Framework.Companies.CompanyList companyList) => { history.CompanyList = companyList; },
                            (Guid[] companyIds) => { return GetCompaniesWithId(companyIds); });

            // Notes follow the same pattern as histories, with the company's current notes as the
            // existing set.
            var newNoteIds = this.UpdateAndRetrieveNewLinks<Quaberia.Act.Objects.Note, Quaberia.Act.Objects.Link, global::Act.Framework.Notes.Note, global::Act.Framework.Notes.NoteList, global::Act.Framework.Notes.NoteList>("note", quaberiaType.Notes, this._quaberiaActNoteApi, () => { return this._actFramework.Notes.GetNotes(null, actType, default(AggregationType), null, true); });
            this.AssignType<Objects.Note, global::Act.Framework.Notes.Note, global::Act.Framework.Notes.NoteList>(this._quaberiaActNoteApi, newNoteIds, actType.ID,
                            (global::Act.Framework.Notes.Note note) => { return note.CompanyList; },
                            (global::Act.Framework.Notes.Note note, global::Act.Framework.Companies.CompanyList companyList) => { note.CompanyList = companyList; },
                            (Guid[] companyIds) => { return GetCompaniesWithId(companyIds); });
        }

        public override Guid GetIdFromActType(global::Act.Framework.Companies.Company actType)
        {
            return actType.ID;
        }

        /// <summary>
        /// Resolves company ids into a CompanyList; used by the AssignType callbacks for
        /// activities, histories and notes.
        /// </summary>
        internal CompanyList GetCompaniesWithId(Guid[] companyIds)
        {
            return this._actFramework.Companies.GetCompaniesByID(null, companyIds);
        }

        /// <summary>
        /// Fetches the companies for the given ids and converts the Act list into a List through
        /// the base helper.
        /// </summary>
        public override List<global::Act.Framework.Companies.Company> GetListOfActType(Guid[] ids)
        {
            return GetActListTypeAsList(this._actFramework.Companies.GetCompaniesByID(null, ids));
        }

        public override DateTime GetLastModifiedDateFromActType(global::Act.Framework.Companies.Company actType)
        {
            return actType.LastModified;
        }

        /// <summary>
        /// Returns the companies tied to a linked record, choosing the lookup by the record's
        /// runtime type: static contact membership for a contact, sub-companies for a company, and
        /// the record's own company list for an opportunity, history, note or activity.
        /// </summary>
        protected override CompanyList GetAllRecordsForLinkedObject(ISupportDataExchangeEntity linkedRecord)
        {
            CompanyList companies = null;
            if (linkedRecord is global::Act.Framework.Contacts.Contact)
            {
                companies = this._actFramework.Companies.GetCompaniesByStaticContact((global::Act.Framework.Contacts.Contact)linkedRecord, null);
            }
            else if (linkedRecord is global::Act.Framework.Companies.Company)
            {
                // For a company, the linked companies are its sub-companies, matching the division
                // handling above.
                companies = this._actFramework.Companies.GetSubCompanies((global::Act.Framework.Companies.Company)linkedRecord, null);
            }            
            else if (linkedRecord is global::Act.Framework.Opportunities.Opportunity)
            {
	            companies = ((global::Act.Framework.Opportunities.Opportunity)linkedRecord).GetCompanies(null);
            }
            else if( linkedRecord is global::Act.Framework.Histories.History)
            {
                companies = ((global::Act.Framework.Histories.History)linkedRecord).CompanyList;
            }
            else if (linkedRecord is global::Act.Framework.Notes.Note)
            {
                companies = ((global::Act.Framework.Notes.Note)linkedRecord).CompanyList;
            }
            else if (linkedRecord is global::Act.Framework.Activities.Activity)
            {
                companies = ((global::Act.Framework.Activities.Activity)linkedRecord).GetCompanies();
            }             
            // Any other record type falls through every branch, so null is returned.
            return companies;
        }

        /// <summary>
        /// Same lookup as GetCompaniesWithId, exposed to the base class.
        /// </summary>
        protected override CompanyList GetActListTypeById(Guid[] ids)
        {
            return this._actFramework.Companies.GetCompaniesByID(null, ids);
        }

        /// <summary>
        /// Saves the Act company.
        /// </summary>
        protected override void UpdateActType(global::Act.Framework.Companies.Company actType)
        {
            actType.Update();
        }

        /// <summary>
        /// Reads every company, with no filter.
        /// </summary>
        protected override CompanyList GetActListType()
        {
            return this._actFramework.Companies.GetCompanies(null);
        }

        /// <summary>
        /// Runs the criteria through the company lookup and returns the companies it produces.
        /// </summary>
        protected override CompanyList GetActListTypeFromCriteria(Criteria[] criteria)
        {
                return this._actFramework.Lookups.LookupCompaniesReplace(criteria).GetCompanies(null);
        }
    }
}
