/*
 * Defines a workflow task that exports products using only the inherited ExportSetting. Because it
 * has no relation settings or custom fields, InstantiateApi passes ExportSetting alone and
 * UpdateModifiedDates has nothing to record.
 */
using Act.Framework.Opportunities;
using System;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Export Products", "Workflow")]
    [HelpLink("act/export-products.html")]
    public class ExportProducts : ActBaseExport<Quaberia.Act.Objects.Product, global::Act.Framework.Opportunities.Product, ProductList>
    {
        public ExportProducts() : base("Products")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Product, global::Act.Framework.Opportunities.Product,
            ProductList> InstantiateApi()
        {
            return this._quaberiaActApiManager.GetQuaberiaActProductApi(this.ExportSetting);
        }

        /// <summary>
        /// Left empty because the task holds no linked settings whose DateTimeModified could
        /// change.
        /// </summary>
        protected override void UpdateModifiedDates()
        {
        }
    }
}
