/*
 * Exports activities, adds the configured custom field conditions to the request parameters, and
 * then resolves the records the activities reference. PopulateRequestParameters appends the
 * conditions, and ProcessRelatedRecords resolves seven reference fields by name. Upgrade moves
 * conditions that were saved under WhereSettings into the task's own properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.TypeConverters;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.RestApiClient;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Activities", "Workflow")]
    [HelpLink("velriren/export-activities.html")]
    public class ExportActivities : BaseVelriRenRestExport<Activity>
    {
        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }
        public ExportActivities()
        {
            Name = "Export Activities";
            CustomFieldConditions = new List<Condition>();
        }

        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            // The conditions are appended rather than replacing the list, so conditions already in
            // parameters are kept.
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }

        protected override void ProcessRelatedRecords(IEnumerable<Activity> records)
        {
            // Each call pairs a field name with the selector for that reference. assignedBy and
            // assignTo both resolve to Member records, under separate names.
            ProcessRelatedRecords<Objects.Rest.References.ActivityTypeReference, ActivityType>(records, "type", r => r.type);

            ProcessRelatedRecords<Objects.Rest.References.CompanyReference, Company>(records, "company", r => r.company);

            ProcessRelatedRecords<Objects.Rest.References.ContactReference, Contact>(records, "contact", r => r.contact);

            ProcessRelatedRecords<Objects.Rest.References.ActivityStatusReference, ActivityStatus>(records, "status", r => r.status);

            ProcessRelatedRecords<Objects.Rest.References.MemberReference, Member>(records, "assignedBy", r => r.assignedBy);

            ProcessRelatedRecords<Objects.Rest.References.MemberReference, Member>(records, "assignTo", r => r.assignTo);

            ProcessRelatedRecords<Objects.Rest.References.CurrencyReference, Objects.Rest.References.Currency>(records, "currency", r => r.currency);
        }

        public override void Upgrade(Version serializedVersion)
        {
            // When ShouldUpgrade approves for the 2.22.4 threshold, conditions held under
            // WhereSettings are copied into Conditions and CustomFieldConditions, replacing their
            // current values.
            var conditionsMoved = new Version("2.22.4");
            if (ShouldUpgrade(serializedVersion, conditionsMoved))
            {
                // move where conditions
                Conditions = WhereSettings.Conditions;
                CustomFieldConditions = WhereSettings.CustomFieldConditions;

                // update version 
                serializedVersion = conditionsMoved;
            }
        }
    }
}
