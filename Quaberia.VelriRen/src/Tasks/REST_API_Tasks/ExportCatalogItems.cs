/*
 * Exports catalog items through the shared REST export base and adds two things. Custom-field
 * conditions are passed into the request, and a list of reference fields is resolved for each
 * page. The base calls PopulateRequestParameters once before paging starts, and calls
 * ProcessRelatedRecords for each page before that page's records are serialized.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Tasks.Rest;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;

namespace Quaberia.VelriRen.Tasks.REST_API_Tasks
{
    [Task("Export Catalog Items", "Workflow")]
    [HelpLink("velriren/export-catalog-items.html")]
    public class ExportCatalogItems : BaseVelriRenRestExport<CatalogItem>
    {
        /// <summary>
        /// Kept apart from the base Conditions list. Both go into the same request, but these end
        /// up in the parameters' CustomFieldConditions collection.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }

        public ExportCatalogItems()
            : base()
        {
            Name = "Export Catalog Items";
            // Starts empty so that AddRange in PopulateRequestParameters never receives null,
            // which would throw.
            CustomFieldConditions = new List<Condition>();
        }

        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }
       

        protected override void ProcessRelatedRecords(IEnumerable<CatalogItem> records)
        {
            ProcessRelatedRecords<Objects.Rest.References.ProductSubCategoryReference, Objects.Rest.SubCategory>(records, "subcategory", r => r.subcategory);
            // The selector reaches the category through the sub-category's record, so it only
            // finds a category where that record is already present. The ?. chain yields null at
            // any missing step.
            ProcessRelatedRecords<Objects.Rest.References.ProductCategoryReference, Objects.Rest.Category>(records, "subcategory/category", r => r.subcategory?.record?.category);
            ProcessRelatedRecords<Objects.Rest.References.CompanyReference, Objects.Rest.Company>(records, "vendor", r => r.vendor);
            ProcessRelatedRecords<Objects.Rest.References.SlaReference, Objects.Rest.Sla>(records, "sla", r => r.sla);
            ProcessRelatedRecords<Objects.Rest.References.EntityTypeReference, Objects.Rest.EntityType>(records, "entityType", r => r.entityType);
            ProcessRelatedRecords<Objects.Rest.References.BillingCycleReference, Objects.Rest.BillingCycle>(records, "recurringBillCycle", r => r.recurringBillCycle);
            // Category is listed twice with different field paths: nested under the sub-category
            // above, and directly on the item here.
            ProcessRelatedRecords<Objects.Rest.References.ProductCategoryReference, Objects.Rest.Category>(records, "category", r => r.category);
        }
    }
}
