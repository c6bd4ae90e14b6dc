/*
 * Exports members and resolves the three member references each record carries: the member it
 * reports to, its time approver and its expense approver.
 */
using System;
using System.Collections.Generic;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;


namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Members", "Workflow")]
    [HelpLink("velriren/export-members.html")]
    public class ExportMembers : BaseVelriRenRestExport<Member>
    {
        public ExportMembers()
        {
            Name = "Export Members";
        }

        /// <summary>
        /// Left empty, so this task adds no extra request parameters.
        /// </summary>
        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
        }

        protected override void ProcessRelatedRecords(IEnumerable<Member> records)
        {
            // All three references point back to Member records, so these lookups resolve members
            // of the same type that is being exported.
            ProcessRelatedRecords<MemberReference, Member>(records, "reportsTo", r => r.reportsTo);
            ProcessRelatedRecords<MemberReference, Member>(records, "timeApprover", r => r.timeApprover);
            ProcessRelatedRecords<MemberReference, Member>(records, "expenseApprover", r => r.expenseApprover);
        }

        public override void Upgrade(Version serializedVersion)
        {
            // When ShouldUpgrade reports the saved version is behind 2.22.4, the filters in
            // WhereSettings are copied onto Conditions and serializedVersion advances to that
            // target.
            var versionString = "2.22.4";
            var targetVersion = new Version(versionString);
            if (ShouldUpgrade(serializedVersion, targetVersion))
            {
                // Conditions
                Conditions = WhereSettings.Conditions;

                serializedVersion = targetVersion;
            }
        }
    }
}
