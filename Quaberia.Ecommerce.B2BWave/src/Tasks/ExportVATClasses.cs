/*
 * Export task for B2B Wave VAT classes: it hands vat_classes to the shared export base and reads
 * vat_classes.json, adding no query parameters of its own.
 */
using Quaberia.Ecommerce.B2BWave.Objects;
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [Serializable]
    [Task("Export VAT Classes", "Workflow")]
    [HelpLink("b2b-wave/export-vat-classes.html")]
    public class ExportVATClasses : B2BWaveBaseExportTask<VATClass>
    {
        public ExportVATClasses() : base("vat_classes")
        {
            this.Name = "Export VAT Classes";
        }

        protected override string Resource()
        {
            return "vat_classes.json";
        }
    }
}
