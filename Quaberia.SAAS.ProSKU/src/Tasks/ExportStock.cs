/*
 * Exports the stock for one product code, with no date filter. The count is of APIResponse
 * elements, and XDocument.Descendants includes the root element in that count.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.ProSKU.Tasks
{
    [Serializable]
    [Task(Consts.Tasks.ExportStock, "Workflow")]
    [HelpLink(Consts.HelpLinks.ExportStock)]
    public class ExportStock : ProSKUBaseExport
    {
        [Category(Consts.Categories.ExportSettings)]
        [DisplayName(Consts.Settings.ProductCode)]
        [Description(Consts.Settings.ProductCodeDescription)]
        public QuaberiaObject ProductCode { get; set; }

        /// <summary>
        /// Passes stock rather than an endpoint constant, so the default output file is
        /// prosku_export_stock.xml.
        /// </summary>
        public ExportStock() : base("stock")
        {
            this.Name = Consts.Tasks.ExportStock;
            ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override string GetElementName()
        {
            return "APIResponse";
        }

        protected override string GetEndpoint()
        {
            if (ProductCode.HasValue)
            {
                var val = (string)ProductCode;
                return string.Format(Consts.Endpoints.Stock, val);
            }

            // This is thrown inside RunProSKUInternal, so it ends the run with Break, not Fail.
            throw new Exception($"You must provide a product code for the Export Stock task");
        }
    }
}
