/*
 * Export task for B2B Wave VAT rules: it hands vat_rules to the shared export base and reads
 * vat_rules.json, adding no query parameters of its own.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export VAT Rules", "Workflow")]
    [HelpLink("b2b-wave/export-vat-rules.html")]
    public class ExportVATRules : B2BWaveBaseExportTask<VATRule>
    {
        public ExportVATRules() : base("vat_rules")
        {
            this.Name = "Export VAT Rules";
        }

        protected override string Resource()
        {
            return "vat_rules.json";
        }
    }
}
