/*
 * Exports despatches through the Peoplevox Despatches template, using the despatch number as the
 * internal id and the sales order number as the external id. Fetching, paging and filtering are
 * all left to the base export class, and no related records are added.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    public class ExportDespatchesIntegrationTemplate : PeoplevoxBaseExportRequest<DespatchIntegrationTemplate, DespatchesIntegrationTemplate>
    {
        public ExportDespatchesIntegrationTemplate() : base("despatch_summary")
        {
            this.Name = $"Export Despatches";
        }

        protected override string GetExternalId(DespatchIntegrationTemplate record)
        {
            return record.SalesOrderNumber;
        }

        protected override string GetInternalId(DespatchIntegrationTemplate record)
        {
            return record.DespatchNumber;
        }

        protected override string Template()
        {
            return "Despatches";
        }
    }
}
