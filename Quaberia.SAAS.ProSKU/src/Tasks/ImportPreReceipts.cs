/*
 * Posts each pre_receipt element under a pre_receipts root in the input file to the pre_receipts
 * endpoint, each as its own request; the success and fail files get a pre_receipts root.
 */
using System;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ImportPreReceipts, "Workflow")]
    [HelpLink(Consts.HelpLinks.ImportPreReceipts)]
    public class ImportPreReceipts : ProSKUBaseImport
    {
        public ImportPreReceipts() : base(Consts.Endpoints.PreReceipts)
        {
            this.Name = Consts.Tasks.ImportPreReceipts;
        }

        protected override string GetEndpoint()
        {
            return Consts.Endpoints.PreReceipts;
        }

        protected override string GetXPath()
        {
            return "pre_receipts/pre_receipt";
        }
    }
}
