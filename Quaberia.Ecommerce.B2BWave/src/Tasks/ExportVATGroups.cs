/*
 * Export task for B2B Wave VAT groups: it hands vat_groups to the shared export base and reads
 * vat_groups.json, adding no query parameters of its own.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export VAT Groups", "Workflow")]
    [HelpLink("b2b-wave/export-vat-groups.html")]
    public class ExportVATGroups : B2BWaveBaseExportTask<VATGroup>
    {
        public ExportVATGroups() : base("vat_groups")
        {
            this.Name = "Export VAT Groups";
        }

        protected override string Resource()
        {
            return "vat_groups.json";
        }
    }
}
