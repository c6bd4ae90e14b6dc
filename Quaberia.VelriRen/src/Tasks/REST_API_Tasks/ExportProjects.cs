/*
 * Exports projects through the shared REST export base. It adds no request filters of its own. It
 * only names the reference fields whose related records can be resolved for each page: company and
 * ship-to company, contact and ship-to contact, currency, manager, status and type.
 */
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Tasks.Rest;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Collections.Generic;

namespace Quaberia.VelriRen.Tasks.REST_API_Tasks
{
    [Task("Export Projects", "Workflow")]
    [HelpLink("velriren/export-projects.html")]
    public class ExportProjects : BaseVelriRenRestExport<Project>
    {
        public ExportProjects()
            : base()
        {
            Name = "Export Projects";
        }

        /// <summary>
        /// Each call passes the API field name, the reference and result types, and a selector. The
        /// base forwards these together with ReferencesToFetch and the per-run reference helper.
        /// </summary>
        protected override void ProcessRelatedRecords(IEnumerable<Project> records)
        {
            ProcessRelatedRecords<Objects.Rest.References.CompanyReference, Objects.Rest.Company>(records, "company", r => r.company);
            ProcessRelatedRecords<Objects.Rest.References.ContactReference, Objects.Rest.Contact>(records, "contact", r => r.contact);
            // Unlike the other result types here, Currency comes from the References namespace.
            ProcessRelatedRecords<Objects.Rest.References.CurrencyReference, Objects.Rest.References.Currency>(records, "currency", r => r.currency);
            ProcessRelatedRecords<Objects.Rest.References.MemberReference, Objects.Rest.Member>(records, "manager", r => r.manager);
            // The ship-to fields reuse the company and contact types; only the field name and
            // selector differ.
            ProcessRelatedRecords<Objects.Rest.References.CompanyReference, Objects.Rest.Company>(records, "shipToCompany", r => r.shipToCompany);
            ProcessRelatedRecords<Objects.Rest.References.ContactReference, Objects.Rest.Contact>(records, "shipToContact", r => r.shipToContact);
            ProcessRelatedRecords<Objects.Rest.References.ProjectStatusReference, Objects.Rest.ProjectStatus>(records, "status", r => r.status);
            ProcessRelatedRecords<Objects.Rest.References.ProjectTypeReference, Objects.Rest.ProjectType>(records, "type", r => r.type);
        }
    }
}
