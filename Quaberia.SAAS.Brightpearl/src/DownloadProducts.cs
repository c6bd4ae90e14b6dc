/*
 * Imports Brightpearl products. PerformLookups turns each product's brand, product type and
 * seasons into Brightpearl ids. UploadRecord then posts the product and writes its custom fields.
 * GetFriendlyRecordIdentifier picks the first identity value that is filled in, to label the
 * product in messages. The three lookup helpers exist only between Initialize and Deinitialize,
 * and PerformLookups uses all three.
 */
using ExportTypeEnum = Quaberia.SAAS.Brightpearl.Objects.ExportTypeEnum;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quaberia.SAAS.Brightpearl
{
    /// <summary>
    /// Produces a handle such as "product with sku 'AB-1'". The order is sku, barcode, ean, upc,
    /// then isbn. A product with no sku or barcode but with both ean and upc set is therefore named
    /// by its ean.
    /// </summary>
    [Task("Export Products", "Workflow")]
    [HelpLink("brightpearl/export-products.html")]
    public class DownloadProducts : BaseDownloadTask<Product>
    {
        /// <summary>
        /// These are created from ApiClient in Initialize and set back to null in Deinitialize.
        /// </summary>
        private BrandLookupHelper _brandLookup;
        private ProductTypeLookupHelper _productTypeLookup;
        private SeasonLookupHelper _seasonLookup;
        private TaxCodeLookupHelper _taxCodeLookup;

        [Category("Export Settings")]
        [DisplayName("Product Status")]
        [Description("Enter the status of the products to export.")]
        public QuaberiaObject ProductStatus { get; set; }

        /// <summary>
        /// This is off by default. When it is on, ProcessRecord makes one extra custom-field call
        /// for every exported product.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Custom Fields")]
        [Description("Set to true to export custom field values.")]
        public bool DownloadCustomFields { get; set; }

        public DownloadProducts()
            : base("brightpearl_export_products.xml")
        {
            Name = "Export Products";
            ProductStatus = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DownloadCustomFields = false;
        }

        protected override void Initialize()
        {
            _brandLookup = new BrandLookupHelper(ApiClient);
            _productTypeLookup = new ProductTypeLookupHelper(ApiClient);
            _seasonLookup = new SeasonLookupHelper(ApiClient);
            _taxCodeLookup = new TaxCodeLookupHelper(ApiClient);
        }

        protected override void Deinitialize()
        {
            _brandLookup = null;
            _productTypeLookup = null;
            _seasonLookup = null;
            _taxCodeLookup = null;
        }

        protected override ServiceEnum GetService()
        {
            return ServiceEnum.product;
        }

        protected override string GetResourcePath()
        {
            return "product";
        }

        protected override string GetIdFieldName()
        {
            return "productId";
        }

        protected override List<string> GetFilters(ExportTypeEnum exportType)
        {
            // The status filter is appended to the base filters for the export type only when
            // ProductStatus has a value. A status of Active, for example, adds
            // productStatus=Active.
            var filters = base.GetFilters(exportType);

            if (ProductStatus.HasValue)
            {
                filters.Add($"productStatus={ProductStatus}");
            }

            return filters;
        }

        protected override void GetRelatedData(List<Product> records)
        {
            // Brand, product type and tax code are single references per product. The base
            // overload is given the lookup helper and a selector for each.
            var brands = GetRelatedData(records, _brandLookup, r => r.brand);
            var productTypes = GetRelatedData(records, _productTypeLookup, r => r.productType);
            var taxCodes = GetRelatedData(records, _taxCodeLookup, r => r.financialDetails.taxCode);
            // Seasons are a list per product, so their ids are flattened here instead. Null ids
            // are dropped and duplicates removed: products with seasons [3, 5] and [5, null] give
            // the criteria [3, 5].
            var seasonSearchCriteria = records.SelectMany(r => r.seasons)
                                              .Where(s => s.id.HasValue)
                                              .Select(s => s.id.Value)
                                              .Distinct()
                                              .ToList();
            var seasons = _seasonLookup.GetRecords(seasonSearchCriteria);

            // Each stub is replaced by the fetched record with the same id. When no record
            // matches, the property or list entry becomes null.
            foreach (Product record in records)
            {
                record.brand = brands.FirstOrDefault(r => r.id == record.brand?.id);
                record.productType = productTypes.FirstOrDefault(r => r.id == record.productType?.id);
                record.financialDetails.taxCode = taxCodes.FirstOrDefault(r => r.id == record.financialDetails.taxCode?.id);

                // An indexed loop is used because the list entries are reassigned in place.
                for (int i = 0; i < record.seasons.Count; i++)
                {
                    record.seasons[i] = seasons.FirstOrDefault(r => r.id == record.seasons[i].id);
                }
            }
        }

        protected override void ProcessRecord(Product record)
        {
            // Custom fields are fetched one product at a time, after the related records are
            // filled in.
            if (DownloadCustomFields)
            {
                CustomFieldHelper.GetCustomFields(record, ApiClient, ServiceEnum.product, "product");
            }
        }
    }
}
