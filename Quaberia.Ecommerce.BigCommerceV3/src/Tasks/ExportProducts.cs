/*
 * Exports products from the v3 catalog products resource. The export settings allow either every
 * product or only products modified since a given date.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("bigcommerce-v3/export-products.html")]
    public class ExportProducts : BaseFilterableExportTask<Product, ApiResponseV3Array<Product>, ModifiedAllExportSettings, ModifiedAllEnum>
    {
        public ExportProducts() : base()
        {
            Name = "Export Products";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_export_products.xml");
        }

        protected override string GetResource()
        {
            return "v3/catalog/products";
        }


        /// <summary>
        /// Only a Modified export adds a filter, and it uses the v3 "date_modified:min" form. An
        /// All export sends no parameters.
        /// </summary>
        protected override void AddParameters(List<Parameter> parameters)
        {
            if (ExportSettings.ExportType == ModifiedAllEnum.Modified)
            {
                parameters.Add(new QueryParameter("date_modified:min", GetFormattedDateParameter(ExportSettings.DateTimeModified)));
            }
        }

    }
}
