using Quaberia.SAAS.Brightpearl.Helpers;
using Quaberia.SAAS.Brightpearl.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;

namespace Quaberia.SAAS.Brightpearl
{
    [Task("Import Products", "Workflow")]
    [HelpLink("brightpearl/import-products.html")]
    public class UploadProducts : BaseUploadTask<Product>
    {
        /// <summary>
        /// These are created from ApiClient in Initialize and set back to null in Deinitialize.
        /// PerformLookups is the only place that uses them.
        /// </summary>
        private BrandLookupHelper _brandLookup;
        private ProductTypeLookupHelper _productTypeLookup;
        private SeasonLookupHelper _seasonLookup;

        public UploadProducts()
            : base("brightpearl_import_products_success.xml", "brightpearl_import_products_fail.xml")
        {
            Name = "Import Products";
        }

        protected override void Initialize()
        {
            _brandLookup = new BrandLookupHelper(ApiClient);
            _productTypeLookup = new ProductTypeLookupHelper(ApiClient);
            _seasonLookup = new SeasonLookupHelper(ApiClient);
        }

        protected override void Deinitialize()
        {
            _brandLookup = null;
            _productTypeLookup = null;
            _seasonLookup = null;
        }

        protected override void PerformLookups(Product record)
        {
            // Brand and product type are optional. Their ids are resolved only when the reference
            // is present, and otherwise the product is posted without them.
            if (record.brand != null)
            {
                record.brand.id = _brandLookup.GetId(record.brand, true);
            }
            if (record.productType != null)
            {
                record.productType.id = _productTypeLookup.GetId(record.productType, true);
            }
            if (record.seasons != null && record.seasons.Count > 0)
            {
                // Seasons are a list, so each entry is resolved through its own lookup call. Each
                // resolved id is written back onto the same Season object.
                foreach (Season season in record.seasons)
                {
                    season.id = _seasonLookup.GetId(season, true);
                }
            }
        }

        protected override void UploadRecord(Product record)
        {
            // The id returned by the post is stored first. The custom-field call then receives the
            // product with its new id, the log and the product's label.
            record.id = ApiClient.Post(ServiceEnum.product, "product", record);

            CustomFieldHelper.SetCustomFields(record, ApiClient, ServiceEnum.product, "product", Parent.Log, GetFriendlyRecordIdentifier(record));
        }

        protected override string GetFriendlyRecordIdentifier(Product record)
        {
            // A product with no identity, or with all five identity values empty, falls through to
            // the base task's label.
            if (record.identity != null)
            {
                if (!string.IsNullOrEmpty(record.identity.sku))
                {
                    return $"product with sku '{record.identity.sku}'";
                }
                else if (!string.IsNullOrEmpty(record.identity.barcode))
                {
                    return $"product with barcode '{record.identity.barcode}'";
                }
                else if (!string.IsNullOrEmpty(record.identity.ean))
                {
                    return $"product with ean '{record.identity.ean}'";
                }
                else if (!string.IsNullOrEmpty(record.identity.upc))
                {
                    return $"product with upc '{record.identity.upc}'";
                }
                else if (!string.IsNullOrEmpty(record.identity.isbn))
                {
                    return $"product with isbn '{record.identity.isbn}'";
                }
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
