/*
 * Defines a workflow task that imports products. It has no settings of its own and builds the
 * product API through the inherited _quaberiaActApiManager.
 */
using Act.Framework.Opportunities;
using System;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [TaskAttribute("Import Products", "Workflow")]
    [HelpLink("act/import-products.html")]
    public class ImportProducts : ActBaseImport<Quaberia.Act.Objects.Product, global::Act.Framework.Opportunities.Product, ProductList>
    {
        public ImportProducts() : base("Products")
        {
        }

        protected override Quaberia.Act.Act2010.QuaberiaApi.QuaberiaActApiExportableBase<Quaberia.Act.Objects.Product, global::Act.Framework.Opportunities.Product,
            ProductList> InstantiateApi()
        {
            // The only argument, which the export task fills with ExportSetting, is null here
            // because this task has no such setting.
            return this._quaberiaActApiManager.GetQuaberiaActProductApi(null);
        }
    }
}
