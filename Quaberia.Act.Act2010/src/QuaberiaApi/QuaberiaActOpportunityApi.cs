/*
 * Converts Act! opportunities to and from Quaberia Opportunity objects, on top of a searchable
 * base class that receives the opportunity field descriptors and the id, edit-date and name column
 * names. Export builds a new Opportunity from an Act record. It copies the scalar fields, status,
 * process and stage, linked records, document file names, the record manager and the configured
 * custom fields. Import runs PopulateActTypeFromQuaberiaType before the save and
 * PopulateActTypeFromQuaberiaTypeAfterUpdate after it, writing the same data the other way. Linked
 * records go through sibling API objects injected by setter-only properties. During import the
 * opportunity product API also holds the opportunity being written as shared state.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.Notes;
using Act.Framework.Opportunities;
using Act.Shared;
using Act.Shared.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Interfaces;
using static Quaberia.Act.Objects.Opportunity;
using History = Act.Framework.Histories.History;
using Opportunity = Quaberia.Act.Objects.Opportunity;
using OpportunityProduct = Quaberia.Act.Objects.OpportunityProduct;
using OpportunityStatus = Quaberia.Act.Objects.Opportunity.OpportunityStatus;


namespace Quaberia.Act.Act2010.QuaberiaApi
{
    public class QuaberiaActOpportunityApi : QuaberiaActApiSearchableBase<Opportunity, OpportunityLink, global::Act.Framework.Opportunities.Opportunity, global::Act.Framework.Opportunities.OpportunityList>
    {
        /// <summary>
        /// Sibling APIs for linked records, each null until its setter below is called. The contact
        /// API is dereferenced directly in both export and import, and the opportunity product API
        /// at the start of import, so those two must be assigned before either method runs.
        /// </summary>
        QuaberiaActProductApi _quaberiaActProductApi;
        QuaberiaActContactApi _quaberiaActContactApi;
        QuaberiaActGroupApi _quaberiaActGroupApi;
        QuaberiaActCompanyApi _quaberiaActCompanyApi;
        QuaberiaActNoteApi _quaberiaActNoteApi;
        QuaberiaActActivityApi _quaberiaActActivityApi;
        QuaberiaActHistoryApi _quaberiaActHistoryApi;

        /// <summary>
        /// Act field names to export as custom fields; when null, export adds no custom fields,
        /// while import always processes whatever custom fields the input record carries.
        /// </summary>
        string[] _opportunityExportCustomFields;
        QuaberiaActOpportunityProductApi _quaberiaActOpportunityProductApi;
        /// <summary>
        /// How each kind of linked record is exported, taken from the constructor where each
        /// defaults to None; products have no setting of their own.
        /// </summary>
        private LinkedExportTypeEnum _contactExportSetting;
        private LinkedExportTypeEnum _companyExportSetting;
        private LinkedExportTypeEnum _groupExportSetting;
        private LinkedExportTypeEnum _noteExportSetting;
        private LinkedExportTypeEnum _activityExportSetting;
        private LinkedExportTypeEnum _historyExportSetting;

        /// <summary>
        /// Write-only injection points: the class reads only the backing fields, so an API that is
        /// never assigned stays null.
        /// </summary>
        internal QuaberiaActProductApi QuaberiaActProductApi
        {
            set
            {
                _quaberiaActProductApi = value;
            }
        }
        internal QuaberiaActContactApi QuaberiaActContactApi
        {
            set
            {
                _quaberiaActContactApi = value;
            }
        }
        internal QuaberiaActCompanyApi QuaberiaActCompanyApi
        {
            set
            {
                _quaberiaActCompanyApi = value;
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
        internal QuaberiaActOpportunityProductApi QuaberiaActOpportunityProductApi
		{
			set
			{
				_quaberiaActOpportunityProductApi = value;
			}
		}

        /// <summary>
        /// Passed by position to the base constructor as the id, edit-date and name columns, in
        /// that order, so the argument order in the base call decides which column plays which
        /// role.
        /// </summary>
        private const string OpportunityName = "TBL_OPPORTUNITY.NAME";
		private const string OpportunityEditDate = "TBL_OPPORTUNITY.EDITDATE";
		private const string OpportunityId = "TBL_OPPORTUNITY.OPPORTUNITYID";
		/// <summary>
		/// Stores the custom-field list and link settings; the field descriptors come from the
		/// framework's opportunity manager before the body runs, so actFramework must not be null.
		/// </summary>
		internal QuaberiaActOpportunityApi(ActFramework actFramework, ILog log, ITruth truth, string activeWorkflowId, string[] opportunityExportCustomFields, ExportSetting exportSetting,
			LinkedExportTypeEnum contactExportSetting = LinkedExportTypeEnum.None,
			LinkedExportTypeEnum companyExportSetting = LinkedExportTypeEnum.None,
			LinkedExportTypeEnum groupExportSetting = LinkedExportTypeEnum.None,
			LinkedExportTypeEnum noteExportSetting = LinkedExportTypeEnum.None,
			LinkedExportTypeEnum activityExportSetting = LinkedExportTypeEnum.None,
			LinkedExportTypeEnum historyExportSetting = LinkedExportTypeEnum.None)
            : base(actFramework, log, truth, activeWorkflowId, actFramework.Opportunities.GetFieldDescriptors(), exportSetting, OpportunityId, OpportunityEditDate, OpportunityName)
        {
			_opportunityExportCustomFields = opportunityExportCustomFields;
			this._contactExportSetting = contactExportSetting;
			this._companyExportSetting = companyExportSetting;
			this._groupExportSetting = groupExportSetting;
			this._noteExportSetting = noteExportSetting;
			this._activityExportSetting = activityExportSetting;
			this._historyExportSetting = historyExportSetting;
		}

		protected override global::Act.Framework.Opportunities.Opportunity CreateNewActType(Opportunity quaberiaType)
		{
			// The new opportunity is created empty. Its fields are filled afterwards by
			// PopulateActTypeFromQuaberiaType.
			return _actFramework.Opportunities.CreateOpportunity();
		}

        protected override void UpdateActType(global::Act.Framework.Opportunities.Opportunity actType)
        {
            actType.Update();
        }

		public override Guid GetIdFromActType(global::Act.Framework.Opportunities.Opportunity actType)
        {
            return actType.ID;
        }

        protected override void DeleteActType(global::Act.Framework.Opportunities.Opportunity actType)
        {
            _actFramework.Opportunities.DeleteMutableEntity(actType);
        }

        public override List<global::Act.Framework.Opportunities.Opportunity> GetListOfActType(Guid[] ids)
        {
            // Looks up all requested opportunities in one call and turns the Act list into a List
            // with the base helper.
            return GetActListTypeAsList(GetActListTypeById(ids));
        }

		protected override Opportunity PopulateQuaberiaTypeFromActType(global::Act.Framework.Opportunities.Opportunity actType)
		{
			// Export direction: every value is read from the Act record into a fresh Opportunity.
			Opportunity rtnVal = new Opportunity();

			// Each mapping pairs an Act getter and setter with a Quaberia getter and setter, a
			// field label, and the record to report on; every export mapping here passes true as
			// the last argument, which the import mappings omit except when reading process and
			// stage back.
			MapQuaberiaValueToActValue(() => actType.Name,
				(string value) => { actType.Name = value; },
				() => rtnVal.Name,
				(string value) => { rtnVal.Name = value; },
				nameof(rtnVal.Name), rtnVal, true);
			MapQuaberiaValueToActValue(() => actType.Probability,
				(int value) => { actType.Probability = value; },
				() => rtnVal.Probability,
				(int? value) => { rtnVal.Probability = value; },
				nameof(rtnVal.Probability), rtnVal, true);
			// The date fields use display labels such as "Open Date" as their label rather than
			// nameof, unlike Name and Probability.
			MapQuaberiaValueToActValue(() => actType.OpenDate,
				(DateTime value) => { actType.OpenDate = value; },
				() => rtnVal.OpenDate,
				(DateTime? value) => { rtnVal.OpenDate = value; },
				"Open Date", rtnVal, true);
			MapQuaberiaValueToActValue(() => actType.EstimatedCloseDate,
				(DateTime value) => { actType.EstimatedCloseDate = value; },
				() => rtnVal.EstimatedCloseDate,
				(DateTime? value) => { rtnVal.EstimatedCloseDate = value; },
				"Est. Close Date", rtnVal, true);
			MapQuaberiaValueToActValue(() => actType.ActualCloseDate,
				(DateTime value) => { actType.ActualCloseDate = value; },
				() => rtnVal.ActualCloseDate,
				(DateTime? value) => { rtnVal.ActualCloseDate = value; },
				"Act. Close Date", rtnVal, true);
			// Status is converted directly rather than mapped: Lost, Pending and Won carry over,
			// and any other Act status becomes None.
			rtnVal.Status = GetQuaberiaOpportunityStatusFromActOpportunityStatus(actType.Status);
			// Process is reached through the stage, so both Process and Stage depend on the Act
			// opportunity having a Stage.
			MapQuaberiaValueToActValue(() => actType.Stage.Process.Name,
				(string value) => { actType.Stage.Process.Name = value; },
				() => rtnVal.Process,
				(string value) => { rtnVal.Process = value; },
				nameof(rtnVal.Process), rtnVal, true);
			MapQuaberiaValueToActValue(() => actType.Stage.Name,
				(string value) => { actType.Stage.Name = value; },
				() => rtnVal.Stage,
				(string value) => { rtnVal.Stage = value; },
				nameof(rtnVal.Stage), rtnVal, true);

			// Products ignore the link settings and are always exported as full objects, read with
			// GetProducts(null).
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Products, _quaberiaActOpportunityProductApi, () => actType.GetProducts(null), LinkedExportTypeEnum.FullObject);
			// The record lookups are wrapped in lambdas so that the base helper decides when, and
			// whether, to call them for the given export setting.
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Contacts, _quaberiaActContactApi, () => _quaberiaActContactApi.GetActRecords(actType), _contactExportSetting);
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Groups, _quaberiaActGroupApi, () => _quaberiaActGroupApi.GetActRecords(actType), _groupExportSetting);
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Companies, _quaberiaActCompanyApi, () => _quaberiaActCompanyApi.GetActRecords(actType), _companyExportSetting);
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Notes, _quaberiaActNoteApi, () => _quaberiaActNoteApi.GetActRecords(actType), _noteExportSetting);
			RetrieveQuaberiaLinksFromActLinks(rtnVal.History, _quaberiaActHistoryApi, () => _quaberiaActHistoryApi.GetActRecords(actType), _historyExportSetting);
			RetrieveQuaberiaLinksFromActLinks(rtnVal.Activities, _quaberiaActActivityApi, () => _quaberiaActActivityApi.GetActRecords(actType), _activityExportSetting);

			// Documents
			foreach (History history in actType.GetDocuments())
			{
				rtnVal.Documents.Add(history.AttachmentFileName);
			}

			MapQuaberiaValueToActValue(() => actType.Competitor,
				(object value) => { actType.Competitor = value; },
				() => rtnVal.Competitor,
				(string value) => { rtnVal.Competitor = value; },
				nameof(rtnVal.Competitor), rtnVal, true);
			MapQuaberiaValueToActValue(() => actType.Reason,
				(object value) => { actType.Reason = value; },
				() => rtnVal.Reason,
				(string value) => { rtnVal.Reason = value; },
				nameof(rtnVal.Reason), rtnVal, true);

			// No Act-side setter is passed, here or on import, so this call only fills the
			// Quaberia RecordManager from RecordManagerID; import writes the Act side separately
			// with SetRecordManager.
			_quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.RecordManagerID, null,
				() => rtnVal.RecordManager,
				contactLink => rtnVal.RecordManager = contactLink,
				rtnVal, "Record Manager", true);

			// Custom fields are exported only for the configured names, one CustomField per name,
			// even when the value is empty.
			if (_opportunityExportCustomFields != null)
			{
				foreach (string fieldName in _opportunityExportCustomFields)
				{
					CustomField quaberiaOpportunityCustomField = new CustomField();
					quaberiaOpportunityCustomField.Name = fieldName;

					// This overload reads the value from the Act record by field name instead of
					// taking an Act getter and setter.
					MapQuaberiaValueToActValue(actType, fieldName, false,
						() => quaberiaOpportunityCustomField.Value,
						(string value) => { quaberiaOpportunityCustomField.Value = value; },
						quaberiaOpportunityCustomField, true);

					rtnVal.CustomFields.Add(quaberiaOpportunityCustomField);

				}
			}

			return rtnVal;
		}

		/// <summary>
		/// Export mapping of status: Act Lost, Pending and Won keep their meaning, and every other
		/// Act value falls to the default and returns None.
		/// </summary>
		private OpportunityStatus GetQuaberiaOpportunityStatusFromActOpportunityStatus(global::Act.Framework.Opportunities.OpportunityStatus opportunityStatus)
		{
			OpportunityStatus rtnVal = OpportunityStatus.None;
			switch (opportunityStatus)
			{
			case global::Act.Framework.Opportunities.OpportunityStatus.Lost:
				rtnVal = OpportunityStatus.Lost;
				break;
			case global::Act.Framework.Opportunities.OpportunityStatus.Pending:
				rtnVal = OpportunityStatus.Pending;
				break;
			case global::Act.Framework.Opportunities.OpportunityStatus.Won:
				rtnVal = OpportunityStatus.Won;
				break;
			default:
				break;
			}
			return rtnVal;
		}

		/// <summary>
		/// Import mapping of status, starting from Scheduled: Lost, Pending and Won map across, and
		/// None or any other value stays Scheduled. Example: exporting an Act status outside the
		/// three gives None, and importing that record unchanged sets Scheduled.
		/// </summary>
		private global::Act.Framework.Opportunities.OpportunityStatus GetActOpportunityStatusFromQuaberiaOpportunityStatus(OpportunityStatus quaberiaOpportunityStatus)
		{
			global::Act.Framework.Opportunities.OpportunityStatus rtnVal = global::Act.Framework.Opportunities.OpportunityStatus.Scheduled;
			switch (quaberiaOpportunityStatus)
			{
			case OpportunityStatus.Lost:
				rtnVal = global::Act.Framework.Opportunities.OpportunityStatus.Lost;
				break;
			case OpportunityStatus.Pending:
				rtnVal = global::Act.Framework.Opportunities.OpportunityStatus.Pending;
				break;
			case OpportunityStatus.Won:
				rtnVal = global::Act.Framework.Opportunities.OpportunityStatus.Won;
				break;
			default:
				break;
			}
			return rtnVal;
		}

		/// <summary>
		/// Finds an Act stage by exact, case-sensitive process and stage names, returning null when
		/// no process or stage matches.
		/// </summary>
		private Stage GetActOpportunityStage(string processName, string stageName)
		{
			Stage rtnVal = null;

			// A StageManager is created on each call, so the processes are read afresh every time.
			foreach (var process in new StageManager(_actFramework).Processes)
			{
				if (process.Name == processName)
				{
					foreach (var stage in process.Stages)
					{
						// With no stage name the first stage of the matching process is taken, so
						// a process alone is enough to place the opportunity.
						if (stageName == null || stage.Name == stageName)
						{
							rtnVal = stage;
							// The break ends only the stage loop; the process loop keeps going, so
							// if two processes share a name the match from the later one is
							// returned.
							break;
						}
					}
				}
			}

			return rtnVal;
		}

		/// <summary>
		/// Same lookup as GetActListTypeById, available to other classes in this assembly.
		/// </summary>
		internal OpportunityList GetOpportunitiesWithId(Guid[] opportunityIds)
		{
			return _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds);
		}
		protected override void PopulateActTypeFromQuaberiaType(global::Act.Framework.Opportunities.Opportunity actType, Opportunity quaberiaType)
        {

			// Set first so that the product API, used for the product links below, works against
			// this opportunity.
			_quaberiaActOpportunityProductApi.CurrentOpportunity = actType;

            MapQuaberiaValueToActValue(() => actType.Name,
                (string value) => { actType.Name = value; },
                () => quaberiaType.Name,
                (string value) => { quaberiaType.Name = value; },
                nameof(quaberiaType.Name), quaberiaType);

			// Probability is clamped to 0..100 before mapping, e.g. 150 becomes 100 and -5 becomes
			// 0; a null probability is left as it is.
			if (quaberiaType.Probability.HasValue)
			{
				quaberiaType.Probability = quaberiaType.Probability < 0 ? 0 : quaberiaType.Probability > 100 ? 100 : quaberiaType.Probability;
			}

			MapQuaberiaValueToActValue(() => actType.Probability,
				(int value) => { actType.Probability = value; },
				() => quaberiaType.Probability,
				(int? value) => { quaberiaType.Probability = value; },
				nameof(quaberiaType.Probability), quaberiaType);
			MapQuaberiaValueToActValue(() => actType.OpenDate,
                (DateTime value) => { actType.OpenDate = value; },
                () => quaberiaType.OpenDate,
                (DateTime? value) => { quaberiaType.OpenDate = value; },
                "Open Date", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.EstimatedCloseDate,
                (DateTime value) => { actType.EstimatedCloseDate = value; },
                () => quaberiaType.EstimatedCloseDate,
                (DateTime? value) => { quaberiaType.EstimatedCloseDate = value; },
                "Est. Close Date", quaberiaType);
            MapQuaberiaValueToActValue(() => actType.ActualCloseDate,
                (DateTime value) => { actType.ActualCloseDate = value; },
                () => quaberiaType.ActualCloseDate,
                (DateTime? value) => { quaberiaType.ActualCloseDate = value; },
                "Act. Close Date", quaberiaType);

			// A given status is written to Act; with none given, the current Act status is copied
			// back into the input record instead.
			if (quaberiaType.Status.HasValue)
			{
				actType.Status = GetActOpportunityStatusFromQuaberiaOpportunityStatus(quaberiaType.Status.Value);
			}
			else
			{
				quaberiaType.Status = GetQuaberiaOpportunityStatusFromActOpportunityStatus(actType.Status);
			}

			// Process and stage are set together by looking up a real Act stage, since the names
			// themselves are not written; there are three cases: process given, stage only, or
			// neither.
			if (quaberiaType.Process != null)
			{
				// A null Stage selects the first stage of the named process.
				Stage opportunityStage = GetActOpportunityStage(quaberiaType.Process, quaberiaType.Stage);

				if (opportunityStage != null)
				{
					actType.Stage = opportunityStage;
				}
				else
				{
					// On a failed lookup the Act stage is left unchanged and an error message is
					// recorded, but the rest of the import still runs.
					quaberiaType.Messages.Add(new Message()
					{
						Type = Message.MessageType.Error,
						Description = $"Failed to find the Process {quaberiaType.Process} with Stage {quaberiaType.Stage} in ACT!"
					});
				}
			}
			else if (!string.IsNullOrEmpty(quaberiaType.Stage))
			{
				// A stage name without a process is rejected with an error message and the Act
				// stage is not changed.
				quaberiaType.Messages.Add(new Message()
				{
					Type = Message.MessageType.Error,
					Description = $"You have provided only a Stage name of {quaberiaType.Stage}, you must provide atleast a process name to set the opportunity process."
				});
			}
			else
			{
				// With neither given, the process and stage are mapped with the trailing true
				// flag, as in export.
				MapQuaberiaValueToActValue(() => actType.Stage.Process.Name,
					(string value) => { actType.Stage.Process.Name = value; },
					() => quaberiaType.Process,
					(string value) => { quaberiaType.Process = value; },
					nameof(quaberiaType.Process), quaberiaType, true);
				MapQuaberiaValueToActValue(() => actType.Stage.Name,
					(string value) => { actType.Stage.Name = value; },
					() => quaberiaType.Stage,
					(string value) => { quaberiaType.Stage = value; },
					nameof(quaberiaType.Stage), quaberiaType, true);
			}


			// Product links are resolved first, then each product's values are written by the
			// product API, which relies on CurrentOpportunity set above.
			UpdateAndRetrieveNewLinks("opportunity product", quaberiaType.Products, _quaberiaActOpportunityProductApi, () => actType.GetProducts(null));
			foreach (OpportunityProduct product in quaberiaType.Products)
			{
				_quaberiaActOpportunityProductApi.SetActTypeFromQuaberiaType(product);
			}

			// The returned ids are only the new links, so the existing ones are added before
			// UpdateContacts sets the links to exactly that set. The same applies to groups and companies below.
			List<Guid> actContactIds = UpdateAndRetrieveNewLinks("contact", quaberiaType.Contacts, _quaberiaActContactApi,
                () => actType.GetContacts(null));
            actType.UpdateContacts(actType.GetContacts(null).Cast<global::Act.Framework.Contacts.Contact>().Select(contact => contact.ID).Concat(actContactIds).ToArray(), null);

            List<Guid> actGroupIds = UpdateAndRetrieveNewLinks("contact", quaberiaType.Groups, _quaberiaActGroupApi,
                () => actType.GetGroups(null));
            actType.UpdateGroups(actType.GetGroups(null).Cast<global::Act.Framework.Groups.Group>().Select(group => group.ID).Concat(actGroupIds).ToArray(), null);

            List<Guid> actCompanyIds = UpdateAndRetrieveNewLinks("contact", quaberiaType.Companies, _quaberiaActCompanyApi,
                () => actType.GetCompanies(null));
            actType.UpdateCompanies(actType.GetCompanies(null).Cast<global::Act.Framework.Companies.Company>().Select(company => company.ID).Concat(actCompanyIds).ToArray(), null);

            List<Guid> actNoteIds = UpdateAndRetrieveNewLinks("note", quaberiaType.Notes, _quaberiaActNoteApi,
                () => actType.GetNotes());
            // Notes and activities are linked from their own side (histories after the update). AssignType changes
            // the opportunity list held by each record rather than calling an update method on the
            // opportunity.
            AssignType(_quaberiaActNoteApi, actNoteIds, actType.ID, (note) => { return note.OpportunityList; }, (note, opportunities) => { note.OpportunityList = opportunities; },
                (opportunityIds) => { return _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds); });

            // Activities expose their opportunities through GetOpportunities and SetOpportunities
            // methods rather than the OpportunityList property that notes use.
            List<Guid> actActivityIds = UpdateAndRetrieveNewLinks("activity", quaberiaType.Activities, _quaberiaActActivityApi,
                () => actType.GetActivities());
            AssignType(_quaberiaActActivityApi, actActivityIds, actType.ID, (activity) => { return activity.GetOpportunities(); }, (activity, opportunities) => { activity.SetOpportunities(opportunities); },
                (opportunityIds) => { return _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds); });


			// Competitor and Reason are object-typed on the Act side, so the Act setter takes
			// object while the Quaberia side stays string.
			MapQuaberiaValueToActValue(() => actType.Competitor,
                (object value) => { actType.Competitor = value; },
                () => quaberiaType.Competitor,
                (string value) => { quaberiaType.Competitor = value; },
                nameof(quaberiaType.Competitor), quaberiaType);
            MapQuaberiaValueToActValue(() => actType.Reason,
                (object value) => { actType.Reason = value; },
                () => quaberiaType.Reason,
                (string value) => { quaberiaType.Reason = value; },
                nameof(quaberiaType.Reason), quaberiaType);

            _quaberiaActContactApi.MapQuaberiaContactLinkToActUser(() => actType.RecordManagerID, null,
                () => quaberiaType.RecordManager,
                contactLink => quaberiaType.RecordManager = contactLink,
                quaberiaType, "Record Manager");

            // The Act record manager changes only when a link is present and its UniqueId passes
            // IsValidActId; otherwise the current manager stays.
            if (quaberiaType.RecordManager != null && IsValidActId(quaberiaType.RecordManager.UniqueId, out Guid recordManagerID))
            {
                actType.SetRecordManager(_actFramework.Users.GetUser(recordManagerID));
            }

			// Import walks the custom fields on the input record, not the configured export list,
			// so any field named there is written.
			foreach (CustomField quaberiaOpportunityCustomField in quaberiaType.CustomFields)
			{
				MapQuaberiaValueToActValue(actType, quaberiaOpportunityCustomField.Name, false,
					() => quaberiaOpportunityCustomField.Value,
					(string value) => { quaberiaOpportunityCustomField.Value = value; },
					quaberiaOpportunityCustomField);
			}
		}

        /// <summary>
        /// Histories are linked only after the opportunity has been saved, since a history could not find a new opportunity.
        /// </summary>
        protected override void PopulateActTypeFromQuaberiaTypeAfterUpdate(global::Act.Framework.Opportunities.Opportunity actType, Opportunity quaberiaType)
        {
            // AssignType finds no history by its id, so each history is given a link to the opportunity, which its own update makes.
            foreach (var history in quaberiaType.History)
                if (history is Objects.History h && !h.ShareWithOpportunities.Exists(o => o.UniqueId == actType.ID.ToString())) h.ShareWithOpportunities.Add(new OpportunityLink { UniqueId = actType.ID.ToString() });
            // Runs after the save, so the opportunity id used for the history links exists in Act.
            List<Guid> actHistoryIds = UpdateAndRetrieveNewLinks("history", quaberiaType.History, _quaberiaActHistoryApi,
                () => actType.GetHistories());
            AssignType(_quaberiaActHistoryApi, actHistoryIds, actType.ID, (history) => { return history.OpportunityList; }, (history, opportunities) => { history.OpportunityList = opportunities; },
                (opportunityIds) => { return _actFramework.Opportunities.GetOpportunitiesByID(null, opportunityIds); });
        }

		public override string GetNameFromActType(global::Act.Framework.Opportunities.Opportunity actType)
		{
			return actType.Name;
		}

		/// <summary>
		/// EditDate is what the base class sees as the last-modified date, matching the edit-date
		/// column given to the base constructor.
		/// </summary>
		public override DateTime GetLastModifiedDateFromActType(global::Act.Framework.Opportunities.Opportunity actType)
		{
			return actType.EditDate;
		}

		/// <summary>
		/// Returns the opportunities linked to a company, contact, activity, note, group or
		/// history, each read through that type's own accessor; for any other type it returns null.
		/// </summary>
		protected override global::Act.Framework.Opportunities.OpportunityList GetAllRecordsForLinkedObject(ISupportDataExchangeEntity linkedRecord)
		{
			OpportunityList rtnVal = null;
			if (linkedRecord is global::Act.Framework.Companies.Company)
			{
				rtnVal = ((global::Act.Framework.Companies.Company)linkedRecord).GetOpportunities(null);
			}
			else if (linkedRecord is global::Act.Framework.Contacts.Contact)
			{
				rtnVal = ((global::Act.Framework.Contacts.Contact)linkedRecord).GetOpportunities(null, null);
			}
			else if (linkedRecord is global::Act.Framework.Activities.Activity)
			{
				rtnVal = ((global::Act.Framework.Activities.Activity)linkedRecord).GetOpportunities();
			}
			else if (linkedRecord is global::Act.Framework.Notes.Note)
			{
				rtnVal = ((global::Act.Framework.Notes.Note)linkedRecord).OpportunityList;
			}
			else if (linkedRecord is global::Act.Framework.Groups.Group)
			{
				rtnVal = ((global::Act.Framework.Groups.Group)linkedRecord).GetOpportunities(null);
			}
			else if (linkedRecord is History)
			{
				rtnVal = ((History)linkedRecord).OpportunityList;
			}
			return rtnVal;
		}

		protected override global::Act.Framework.Opportunities.OpportunityList GetActListTypeById(Guid[] ids)
		{
			return _actFramework.Opportunities.GetOpportunitiesByID(null, ids);
		}

		protected override global::Act.Framework.Opportunities.OpportunityList GetActListType()
		{
			return _actFramework.Opportunities.GetOpportunities(null);
		}

		protected override global::Act.Framework.Opportunities.OpportunityList GetActListTypeFromCriteria(Criteria[] criteria)
		{
			// Runs the criteria as a replacing opportunity lookup and returns its opportunities,
			// read with a null argument as elsewhere in this class.
			return _actFramework.Lookups.LookupOpportunitiesReplace(criteria).GetOpportunities(null);
		}
	}
}
