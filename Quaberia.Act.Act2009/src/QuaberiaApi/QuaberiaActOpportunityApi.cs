/*
 * Maps ACT! opportunity records to and from Quaberia opportunity objects, as the
 * opportunity-specific part of a searchable base class that receives the opportunity field
 * descriptors and the id, edit-date and name field keys. On export,
 * PopulateQuaberiaTypeFromActType copies the scalar fields, status, process and stage. It then
 * pulls linked products, contacts, groups, companies and activities through sibling APIs, each
 * according to its configured export mode. On import, PopulateActTypeFromQuaberiaType writes the
 * same fields back, clamps probability, resolves process and stage by name and reconciles every
 * link type. The sibling APIs are assigned through write-only internal properties after
 * construction, and both populate methods dereference them, so that wiring must be done first.
 */
using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using CompanyEntity = Act.Framework.Companies.Company;
using ContactEntity = Act.Framework.Contacts.Contact;
using ContactLinkObject = Quaberia.Act.Objects.ContactLink;
using ContactObject = Quaberia.Act.Objects.Contact;
using ContactsEntity = Act.Framework.Contacts.ContactList;
using GroupEntity = Act.Framework.Groups.Group;
using GroupsEntity = Act.Framework.Groups.GroupList;
using CompanyLinkObject = Quaberia.Act.Objects.CompanyLink;
using CompanyObject = Quaberia.Act.Objects.Company;
using CompaniesEntity = Act.Framework.Companies.CompanyList;
using GroupLinkObject = Quaberia.Act.Objects.GroupLink;
using GroupObject = Quaberia.Act.Objects.Group;
using ICriteria = Act.Framework.Lookups.Criteria;
using OpportunityEntity = Act.Framework.Opportunities.Opportunity;
using OpportunityLinkObject = Quaberia.Act.Objects.OpportunityLink;
using OpportunityObject = Quaberia.Act.Objects.Opportunity;
using OpportunityProductLinkObject = Quaberia.Act.Objects.OpportunityProduct;
using OpportunityProductEntity = Act.Framework.Opportunities.OpportunityProduct;
using OpportunityProductsEntity = Act.Framework.Opportunities.OpportunityProduct[];
using OpportunityStatus = Quaberia.Act.Objects.Opportunity.OpportunityStatus;
using OpportunityStatusEntity = Act.Framework.Opportunities.OpportunityStatus;
using OpportunityEntityList = Act.Framework.Opportunities.OpportunityList;
using StageEntity = Act.Framework.Opportunities.Stage;
using ProcessEntity = Act.Framework.Opportunities.Process;
using ActFramework = Act.Framework.ActFramework;
using CustomField = Quaberia.Act.Objects.CustomField;
using CustomFieldActObject = Quaberia.Act.Objects.CustomFieldActObject;
using HistoryEntity = Act.Framework.Histories.History;
using LinkObject = Quaberia.Act.Objects.Link;
using ActivityObject = Quaberia.Act.Objects.Activity;
using ActivityEntity = Act.Framework.Activities.Activity;
using ActivityEntityList = Act.Framework.Activities.ActivityList;

using Quaberia.Act.Act2010.QuaberiaApi;

namespace Quaberia.Act.Act2009.QuaberiaApi
{
    using Settings = Quaberia.Act.Act2010.QuaberiaApi.Settings;

    public class QuaberiaActOpportunityApi : QuaberiaActApiSearchableBase<OpportunityObject, OpportunityLinkObject, OpportunityEntity, global::Act.Framework.Opportunities.OpportunityList>
    {
        /// <summary>
        /// Table-qualified field keys handed to the base constructor, in the order id, edit date,
        /// name, so the base class can identify, date-check and name opportunity records.
        /// </summary>
        private const string OpportunityName = "TBL_OPPORTUNITY.NAME";
        private const string OpportunityEditDate = "TBL_OPPORTUNITY.EDITDATE";
        private const string OpportunityId = "TBL_OPPORTUNITY.OPPORTUNITYID";

        /// <summary>
        /// Sibling APIs used to read and write linked records; each stays null until it is assigned
        /// through the matching internal setter below.
        /// </summary>
        private QuaberiaActProductApi _quaberiaActProductApi;
        private QuaberiaActContactApi _quaberiaActContactApi;
        private QuaberiaActGroupApi _quaberiaActGroupApi;
        private QuaberiaActCompanyApi _quaberiaActCompanyApi;
        private QuaberiaActNoteApi _quaberiaActNoteApi;
        private QuaberiaActActivityApi _quaberiaActActivityApi;
        private QuaberiaActHistoryApi _quaberiaActHistoryApi;
        private QuaberiaActOpportunityProductApi _quaberiaActOpportunityProductApi;

        /// <summary>
        /// Per-link export modes passed to RetrieveQuaberiaLinksFromActLinks during export; each
        /// defaults to None when the constructor argument is omitted.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _companyExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _noteExportSetting;
        private LinkedExportTypeEnum _activityExportSetting;
        private LinkedExportTypeEnum _historyExportSetting;
        /// <summary>
        /// Custom field key names exported for every opportunity; null means no custom fields are
        /// added to exported objects.
        /// </summary>
        private string[] _opportunityExportCustomFields;

        #region Internal Accessors
        /// <summary>
        /// Write-only accessors: the owner can assign a sibling API here but cannot read it back
        /// through this class.
        /// </summary>
        internal QuaberiaActProductApi QuaberiaActProductApi
        {
            set { _quaberiaActProductApi = value; }
        }
        internal QuaberiaActContactApi QuaberiaActContactApi
        {
            set { _quaberiaActContactApi = value; }
        }
        internal QuaberiaActCompanyApi QuaberiaActCompanyApi
        {
            set { _quaberiaActCompanyApi = value; }
        }
        internal QuaberiaActGroupApi QuaberiaActGroupApi
        {
            set { _quaberiaActGroupApi = value; }
        }
        internal QuaberiaActNoteApi QuaberiaActNoteApi
        {
            set { _quaberiaActNoteApi = value; }
        }
        internal QuaberiaActActivityApi QuaberiaActActivityApi
        {
            set { _quaberiaActActivityApi = value; }
        }
        internal QuaberiaActHistoryApi QuaberiaActHistoryApi
        {
            set { _quaberiaActHistoryApi = value; }
        }

        internal QuaberiaActOpportunityProductApi QuaberiaActOpportunityProductApi
        {
            set { _quaberiaActOpportunityProductApi = value; }
        }
        #endregion

        /// <summary>
        /// actFramework is dereferenced in the base initializer to fetch the opportunity field
        /// descriptors, so it must be non-null before any other setup runs.
        /// </summary>
        internal QuaberiaActOpportunityApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] opportunityExportCustomFields, ExportSetting exportSetting,
            LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None,
            LinkedExportTypeEnum noteExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum activityExportSetting = LinkedExportTypeEnum.None, LinkedExportTypeEnum historyExportSetting = LinkedExportTypeEnum.None)
            : base(actFramework, log, truth, activeWorkflowId, actFramework.Opportunities.GetFieldDescriptors(), exportSetting, OpportunityId, OpportunityEditDate, OpportunityName)
        {
            _opportunityExportCustomFields = opportunityExportCustomFields;
            _contactExportSetting = contactExportSetting;
            _companyExportSetting = companyExportSetting;
            _groupExportSetting = groupExportSetting;
            _noteExportSetting = noteExportSetting;
            _activityExportSetting = activityExportSetting;
            _historyExportSetting = historyExportSetting;
        }
        #region Base Class Implementation
        /// <summary>
        /// Creating the record with only a name keeps creation separate from field mapping.
        /// </summary>
        protected override OpportunityEntity CreateNewActType(OpportunityObject quaberiaType)
        {
            // Creates the record with only its name, null and zero placeholders, and an open date
            // of now. The remaining fields are filled in afterwards by
            // PopulateActTypeFromQuaberiaType.
            return _actFramework.Opportunities.CreateOpportunity(quaberiaType.Name, null, 0, null, 0, DateTime.Now, false);
        }
        protected override void UpdateActType(OpportunityEntity actType)
        {
            actType.Update();
        }
        /// <summary>
        /// The ACT record's Guid is the id the base class uses to match records to Quaberia
        /// objects.
        /// </summary>
        public override Guid GetIdFromActType(OpportunityEntity actType)
        {
            return actType.ID;
        }
        protected override void DeleteActType(OpportunityEntity actType)
        {
            _actFramework.Opportunities.DeleteOpportunity(actType);
        }
        /// <summary>
        /// Fetches the records by id through GetActListTypeById and converts the ACT list into a
        /// List with the base helper.
        /// </summary>
        public override List<OpportunityEntity> GetListOfActType(Guid[] ids)
        {
            return GetActListTypeAsList(GetActListTypeById(ids));
        }
        protected override OpportunityObject PopulateQuaberiaTypeFromActType(OpportunityEntity actType)
        {
            // Fresh object per call; every mapping below fills this instance and it is returned at
            // the end.
            OpportunityObject rtnVal = new OpportunityObject();

            // Each call passes a getter and setter for the ACT field, a getter and setter for the
            // Quaberia field, a display name and the object the field belongs to, so one helper
            // serves every field.
            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => rtnVal.Name, value => rtnVal.Name = value, "Name", rtnVal);
            MapQuaberiaValueToActValue(() => actType.Probability, value => actType.Probability = value, () => rtnVal.Probability, value => rtnVal.Probability = value, "Probability", rtnVal);
            MapQuaberiaValueToActValue(() => actType.OpenDate, v => actType.OpenDate = v, () => rtnVal.OpenDate, v => rtnVal.OpenDate = v, "Open Date", rtnVal);
            MapQuaberiaValueToActValue(() => actType.EstimatedCloseDate, v => actType.EstimatedCloseDate = v, () => rtnVal.EstimatedCloseDate, v => rtnVal.EstimatedCloseDate = v, "Est. Close Date", rtnVal);
            MapQuaberiaValueToActValue(() => actType.ActualCloseDate, v => actType.ActualCloseDate = v, () => rtnVal.ActualCloseDate, v => rtnVal.ActualCloseDate = v, "Act. Close Date", rtnVal);


            // Status uses a dedicated enum conversion instead of the generic helper; any ACT
            // status other than Closed, Lost or Won comes out as Open.
            rtnVal.Status = GetQuaberiaOpportunityStatusFromActOpportunityStatus(actType.Status);
            // Process name is reached through the stage, so both the process and stage lambdas
            // depend on actType.Stage when the helper evaluates them.
            MapQuaberiaValueToActValue(() => actType.Stage.Process.Name, v => actType.Stage.Process.Name = v, () => rtnVal.Process, v => rtnVal.Process = v, "Process", rtnVal);
            MapQuaberiaValueToActValue(() => actType.Stage.Name, v => actType.Stage.Name = v, () => rtnVal.Stage, v => rtnVal.Stage = v, "Stage", rtnVal);

            // Products are always exported as full objects, regardless of any setting, while each
            // other link type uses its configured export mode.
            RetrieveQuaberiaLinksFromActLinks<OpportunityProductLinkObject, LinkObject, OpportunityProductEntity, OpportunityProductsEntity, OpportunityProductsEntity>(rtnVal.Products, _quaberiaActOpportunityProductApi, () => actType.Products, LinkedExportTypeEnum.FullObject);
            // Contacts, groups, companies and activities are read through each sibling API's
            // GetActRecords for this opportunity, so those APIs must already be assigned.
            RetrieveQuaberiaLinksFromActLinks<ContactObject, ContactLinkObject, ContactEntity, ContactsEntity, ContactsEntity>(rtnVal.Contacts, _quaberiaActContactApi, () => _quaberiaActContactApi.GetActRecords(actType), _contactExportSetting);
            RetrieveQuaberiaLinksFromActLinks<GroupObject, GroupLinkObject, GroupEntity, GroupsEntity, GroupsEntity>(rtnVal.Groups, _quaberiaActGroupApi, () => _quaberiaActGroupApi.GetActRecords(actType), _groupExportSetting);
            RetrieveQuaberiaLinksFromActLinks<CompanyObject, CompanyLinkObject, CompanyEntity, CompaniesEntity, CompaniesEntity>(rtnVal.Companies, _quaberiaActCompanyApi, () => _quaberiaActCompanyApi.GetActRecords(actType), _companyExportSetting);
            RetrieveQuaberiaLinksFromActLinks<ActivityObject, LinkObject, ActivityEntity, ActivityEntityList, ActivityEntityList>(rtnVal.Activities, _quaberiaActActivityApi, () => _quaberiaActActivityApi.GetActRecords(actType), _activityExportSetting);

            MapQuaberiaValueToActValue(() => actType.Competitor, v => actType.Competitor = v, () => rtnVal.Competitor, v => rtnVal.Competitor = v, "Competitor", rtnVal);
            MapQuaberiaValueToActValue(() => actType.Reason, v => actType.Reason = v, () => rtnVal.Reason, v => rtnVal.Reason = v, "Reason", rtnVal);

            // Each configured key name yields one CustomField appended to the result, in
            // configuration order, with its value filled by the mapping helper.
            if (_opportunityExportCustomFields != null)
            {
                foreach (string opportunityCustomFieldKeyName in _opportunityExportCustomFields)
                {
                    CustomField quaberiaOpportunityCustomField = new CustomField();
                    quaberiaOpportunityCustomField.Name = opportunityCustomFieldKeyName;

                    // This overload takes the ACT entity and the field key name instead of a
                    // getter and setter pair for the ACT side.
                    MapQuaberiaValueToActValue(actType, opportunityCustomFieldKeyName, false, () => quaberiaOpportunityCustomField.Value, value => quaberiaOpportunityCustomField.Value = value, quaberiaOpportunityCustomField);
                    rtnVal.CustomFields.Add(quaberiaOpportunityCustomField);
                }
            }

            return rtnVal;
        }
        /// <summary>
        /// Closed, Lost and Won map one to one; every other ACT value, Open included, falls back to
        /// the initial Open.
        /// </summary>
        private OpportunityStatus GetQuaberiaOpportunityStatusFromActOpportunityStatus(OpportunityStatusEntity opportunityStatus)
        {
            OpportunityStatus opportunityStatusVal = OpportunityStatus.Open;
            switch (opportunityStatus)
            {
                case OpportunityStatusEntity.Closed:
                    opportunityStatusVal = OpportunityStatus.Closed;
                    break;
                case OpportunityStatusEntity.Lost:
                    opportunityStatusVal = OpportunityStatus.Lost;
                    break;
                case OpportunityStatusEntity.Won:
                    opportunityStatusVal = OpportunityStatus.Won;
                    break;
            }

            return opportunityStatusVal;
        }
        /// <summary>
        /// Mirror of the conversion above: Closed, Lost and Won map one to one and everything else
        /// becomes the ACT Open status.
        /// </summary>
        private OpportunityStatusEntity GetActOpportunityStatusFromQuaberiaOpportunityStatus(OpportunityStatus quaberiaOpportunityStatus)
        {
            OpportunityStatusEntity opportunityStatusVal = OpportunityStatusEntity.Open;
            switch (quaberiaOpportunityStatus)
            {
                case OpportunityStatus.Closed:
                    opportunityStatusVal = OpportunityStatusEntity.Closed;
                    break;
                case OpportunityStatus.Lost:
                    opportunityStatusVal = OpportunityStatusEntity.Lost;
                    break;
                case OpportunityStatus.Won:
                    opportunityStatusVal = OpportunityStatusEntity.Won;
                    break;
            }

            return opportunityStatusVal;
        }
        /// <summary>
        /// Walks every process from a new StageManager and, inside each process whose name matches
        /// exactly, takes the first stage matching stageName, or the first stage at all when
        /// stageName is null. The break leaves only the inner loop, so when several processes share
        /// the name, the last one with a match wins. Returns null when no process or stage matches.
        /// Example: ("Sales", null) returns the first stage of the Sales process.
        /// </summary>
        private StageEntity GetActOpportunityStage(string processName, string stageName)
        {
            StageEntity stage = null;
            foreach (ProcessEntity process in new StageManager(_actFramework).Processes)
            {
                if (process.Name == processName)
                {
                    foreach (StageEntity processStage in process.Stages)
                    {
                        if (stageName == null || processStage.Name == stageName)
                        {
                            stage = processStage;
                            break;
                        }
                    }
                }
            }
            return stage;
        }
        /// <summary>
        /// Fetches opportunities by id with no sort criteria.
        /// </summary>
        internal OpportunityEntityList GetOpportunitiesWithId(Guid[] opportunityIds)
        {
            return _actFramework.Opportunities.GetOpportunities(opportunityIds, (SortCriteria[])null);
        }

        /// <summary>
        /// Import direction: writes the Quaberia object into the ACT record and copies some ACT
        /// values back into the object where it supplied none.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaType(OpportunityEntity actType, OpportunityObject quaberiaType)
        {
            // Set before any product link is processed below, so the product API holds this
            // opportunity while products are written.
            _quaberiaActOpportunityProductApi.CurrentOpportunity = actType;
            MapQuaberiaValueToActValue(() => actType.Name, value => actType.Name = value, () => quaberiaType.Name, value => quaberiaType.Name = value, "Name", quaberiaType, false);
            if (quaberiaType.Probability.HasValue)
            {
                // Clamps probability to 0–100 before mapping: -5 becomes 0, 150 becomes 100, 40
                // stays 40; a null probability is left alone.
                quaberiaType.Probability = (quaberiaType.Probability.Value < 0) ? 0 : ((quaberiaType.Probability.Value > 100) ? 100 : quaberiaType.Probability.Value);
            }
            MapQuaberiaValueToActValue(() => actType.Probability, value => actType.Probability = value, () => quaberiaType.Probability, value => quaberiaType.Probability = value, "Probability", quaberiaType, false);
            MapQuaberiaValueToActValue(() => actType.OpenDate, v => actType.OpenDate = v, () => quaberiaType.OpenDate, v => quaberiaType.OpenDate = v, "Open Date", quaberiaType, false);
            MapQuaberiaValueToActValue(() => actType.EstimatedCloseDate, v => actType.EstimatedCloseDate = v, () => quaberiaType.EstimatedCloseDate, v => quaberiaType.EstimatedCloseDate = v, "Est. Close Date", quaberiaType, false);
            MapQuaberiaValueToActValue(() => actType.ActualCloseDate, v => actType.ActualCloseDate = v, () => quaberiaType.ActualCloseDate, v => quaberiaType.ActualCloseDate = v, "Act. Close Date", quaberiaType, false);
            // A supplied status is written to ACT; without one, the object receives ACT's current
            // status so the returned object still reports it.
            if (quaberiaType.Status.HasValue)
            {
                actType.Status = GetActOpportunityStatusFromQuaberiaOpportunityStatus(quaberiaType.Status.Value);
            }
            else
            {
                quaberiaType.Status = GetQuaberiaOpportunityStatusFromActOpportunityStatus(actType.Status);
            }
            // With a process name, the stage is looked up by name; a null stage name selects the
            // process's first stage. When nothing matches, the ACT stage is left unchanged and a
            // warning is recorded instead.
            if (quaberiaType.Process != null)
            {
                StageEntity stageEntity = GetActOpportunityStage(quaberiaType.Process, quaberiaType.Stage);
                if (stageEntity != null)
                {
                    actType.Stage = stageEntity;
                }
                else
                {
                    quaberiaType.Messages.Add(new Message { Type = Message.MessageType.Warning, Description = string.Format("Failed to find the Process {0} with Stage {1} in ACT!", quaberiaType.Process, quaberiaType.Stage) });
                }
            }
            else if (!string.IsNullOrEmpty(quaberiaType.Stage))
            {
                // A stage name without a process cannot be resolved, so nothing is changed and
                // only a warning is recorded.
                quaberiaType.Messages.Add(new Message { Type = Message.MessageType.Warning, Description = string.Format("You have provided only a Stage name of {0}, you must provide atleast a process name to set the opportunity process.", quaberiaType.Stage) });
            }
            else
            {
                // With neither name supplied, both mappings run with the final flag set to true,
                // unlike every other field mapping in this method.
                MapQuaberiaValueToActValue(() => actType.Stage.Process.Name, value => actType.Stage.Process.Name = value, () => quaberiaType.Process, value => quaberiaType.Process = value, "Process", quaberiaType, true);
                MapQuaberiaValueToActValue(() => actType.Stage.Name, value => actType.Stage.Name = value, () => quaberiaType.Stage, value => quaberiaType.Stage = value, "Stage", quaberiaType, true);
            }


            // Products are reconciled first, and then each product link is written individually
            // through the product API, which depends on CurrentOpportunity set at the top.
            UpdateAndRetrieveNewLinks<OpportunityProductLinkObject, LinkObject, OpportunityProductEntity, OpportunityProductsEntity, OpportunityProductsEntity>("opportunity product", quaberiaType.Products, _quaberiaActOpportunityProductApi, () => actType.Products);
            foreach (OpportunityProductLinkObject opportunityProductLink in quaberiaType.Products)
            {
                _quaberiaActOpportunityProductApi.SetActTypeFromQuaberiaType(opportunityProductLink);
            }
            // The helper returns the ids of contacts to assign; they are resolved to ACT contacts
            // through the contact API and passed to UpdateContacts with a null second argument.
            List<Guid> contactsToAssign = UpdateAndRetrieveNewLinks<ContactObject, ContactLinkObject, ContactEntity, ContactsEntity, ContactsEntity>("contact", quaberiaType.Contacts, _quaberiaActContactApi, () => actType.ContactList);
            actType.UpdateContacts(_quaberiaActContactApi.GetListOfActType(contactsToAssign.ToArray()).ToArray(), null);

            // Groups are reconciled against the opportunity's current associated groups, and the
            // resulting ids are then applied by the group API.
            List<Guid> groupsToAssign = UpdateAndRetrieveNewLinks<GroupObject, GroupLinkObject, GroupEntity, GroupsEntity, GroupsEntity>("contact", quaberiaType.Groups, _quaberiaActGroupApi, () => actType.GetAssociatedGroups(_actFramework.Groups));

            // AssignType receives three delegates: one reads the opportunity's current groups, one
            // writes a group list back, and one loads groups by id, so the group API can merge
            // groupsToAssign without knowing the opportunity type.
            _quaberiaActGroupApi.AssignType(this, actType.ID, groupsToAssign,
                delegate(OpportunityEntity opportunity)
                {
                    return opportunity.GetAssociatedGroups(_actFramework.Groups);
                },
                delegate(OpportunityEntity opportunity, GroupsEntity groups)
                {
                    opportunity.SetAssociatedGroups(groups);
                },
                guidsToAssign => _actFramework.Groups.GetGroupsByID(null, guidsToAssign)
                );

            // Companies follow the same reconcile-then-assign pattern as groups, using the company
            // association methods.
            List<Guid> companiesToAssign = UpdateAndRetrieveNewLinks<CompanyObject, CompanyLinkObject, CompanyEntity, CompaniesEntity, CompaniesEntity>("contact", quaberiaType.Companies, _quaberiaActCompanyApi, () => actType.GetAssociatedCompanies(_actFramework.Companies));

            _quaberiaActCompanyApi.AssignType(this, actType.ID, companiesToAssign,
                delegate(OpportunityEntity opportunity)
                {
                    return opportunity.GetAssociatedCompanies(_actFramework.Companies);
                },
                delegate(OpportunityEntity opportunity, CompaniesEntity companies)
                {
                    opportunity.SetAssociatedCompanies(companies);
                },
                guidsToAssign => _actFramework.Companies.GetCompaniesByID(null, guidsToAssign)
                );


            // Competitor and Reason are mapped after the links, with the same final flag of false
            // as the other scalar fields.
            MapQuaberiaValueToActValue(() => actType.Competitor, value => actType.Competitor = value, () => quaberiaType.Competitor, value => quaberiaType.Competitor = value, "Competitor", quaberiaType, false);
            MapQuaberiaValueToActValue(() => actType.Reason, value => actType.Reason = value, () => quaberiaType.Reason, value => quaberiaType.Reason = value, "Reason", quaberiaType, false);

            // Import writes every custom field the object carries, by its own name, and does not
            // filter against the configured export field list.
            foreach (CustomField quaberiaOpportunityCustomField in quaberiaType.CustomFields)
            {
                MapQuaberiaValueToActValue(actType, quaberiaOpportunityCustomField.Name, false, () => quaberiaOpportunityCustomField.Value, value => quaberiaOpportunityCustomField.Value = value, quaberiaOpportunityCustomField, false);
            }
        }

        /// <summary>
        /// Supplies the record name to the base class, which also receives the name field key from
        /// the constructor.
        /// </summary>
        public override string GetNameFromActType(OpportunityEntity actType)
        {
            return actType.Name;
        }

        /// <summary>
        /// EditDate is the last-modified value used by the base class, matching the edit-date key
        /// passed to the constructor.
        /// </summary>
        public override DateTime GetLastModifiedDateFromActType(OpportunityEntity actType)
        {
            return actType.EditDate;
        }

        /// <summary>
        /// Picks the opportunities linked to a record by testing its runtime type in order:
        /// company, contact, group, history. Any other type returns null.
        /// </summary>
        protected override OpportunityEntityList GetAllRecordsForLinkedObject(ISupportDataExchangeEntity linkedRecord)
        {
            OpportunityEntityList linkedList = null;
            CompanyEntity companyEntity = linkedRecord as CompanyEntity;
            if (companyEntity != null)
            {
                linkedList = companyEntity.GetOpportunities(null);
            }
            else
            {
                ContactEntity contactEntity = linkedRecord as ContactEntity;
                if (contactEntity != null)
                {
                    // The contact case goes through the framework's opportunity collection with a
                    // true flag, whereas the company and group cases ask the entity itself.
                    linkedList = _actFramework.Opportunities.GetContactOpportunities(null, contactEntity, true);
                }
                else
                {
                    GroupEntity groupEntity = linkedRecord as GroupEntity;
                    if (groupEntity != null)
                    {
                        linkedList = groupEntity.GetOpportunities(null);
                    }
                    else
                    {
                        HistoryEntity historyEntity = linkedRecord as HistoryEntity;
                        if (historyEntity != null)
                        {
                            linkedList = historyEntity.OpportunityList;
                        }
                    }
                }
            }

            return linkedList;
        }
        /// <summary>
        /// Lookup by id through the three-argument overload with both trailing arguments null;
        /// GetListOfActType relies on this method.
        /// </summary>
        protected override OpportunityEntityList GetActListTypeById(Guid[] ids)
        {
            return _actFramework.Opportunities.GetOpportunities(ids, null, null);
        }

        /// <summary>
        /// Returns every opportunity, with no sort criteria.
        /// </summary>
        protected override OpportunityEntityList GetActListType()
        {
            return _actFramework.Opportunities.GetOpportunities(null);
        }

        /// <summary>
        /// Runs the criteria through the framework's opportunity lookup and returns the matching
        /// opportunities, unsorted.
        /// </summary>
        protected override OpportunityEntityList GetActListTypeFromCriteria(ICriteria[] criteria)
        {
            return _actFramework.Lookups.LookupOpportunitiesReplace(criteria).GetOpportunities(null);
        }
        #endregion
    }
}
