/*
 * Exports products from Cloud Commerce Pro through the products API client, in one of two modes
 * chosen by ProductFilters. When any filters are present, each Id or Barcode filter triggers a
 * single lookup and the matching products are collected, with failed lookups logged and skipped.
 * Otherwise one getProducts request fetches a list bounded by Take, and an API error stops the
 * export. In that case ExportProductRanges can also attach each product's range through a second
 * client. Every request carries the BrandID and SecurityHash from CloudCommerceProConnection,
 * whose BrandID must have a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.CloudCommercePro.Clients;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.TypeConverters;
using Product = Quaberia.Ecommerce.CloudCommercePro.Objects.Product;
using ProductRange = Quaberia.Ecommerce.CloudCommercePro.Objects.ProductRange;

namespace Quaberia.Ecommerce.CloudCommercePro.Tasks
{
    [Serializable]
    [TaskAttribute("Export Products", "Workflow")]
    [HelpLink("cloud-commerce-pro/export-products.html")]
    public class ExportProducts : CloudCommerceProBaseExport<Product, ProductList>
    {
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Export Product Ranges")]
        [Description("Enable this setting to export the related product range.")]
        public bool ExportProductRanges { get; set; }

        /// <summary>
        /// When this list has any entries, the task switches to per-filter lookups, and both Take
        /// and ExportProductRanges are then ignored.
        /// </summary>
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Product Filters")]
        [Description("Limit your product export using a set of product filters.")]
        [TypeConverter(typeof(ListConverter<ProductFilter>))]
        public List<ProductFilter> ProductFilters { get; set; }

        /// <summary>
        /// Sets the End of the unfiltered list request. When it is null, 100 is used, the same
        /// value the constructor sets.
        /// </summary>
        [Category("Cloud Commerce Pro Settings")]
        [DisplayName("Take")]
        [Description("Limit the amount of records returned from Cloud Commerce Pro.")]
        public int? Take { get; set; }

        /// <summary>
        /// The filter list starts empty, so the unfiltered list request is what runs by default.
        /// </summary>
        public ExportProducts()
            : base("products")
        {
            this.Name = "Export Products";
            this.ProductFilters = new List<ProductFilter>();
            this.Take = 100;
        }

        protected override ProductList CloudCommerceProExport()
        {
            var client = new CloudCommerceProProductsClient("BasicHttpsBinding_ICCPAPIProductsService", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);
            var records = new ProductList();

            // A null filter list and an empty one both fall through to the unfiltered list
            // request.
            if (this.ProductFilters != null && this.ProductFilters.Count > 0)
            {
                foreach(var filter in this.ProductFilters)
                {
                    // Only Id and Barcode filters are handled. A filter with any other field value
                    // adds nothing and raises no error.
                    switch(filter.ProductFilterField)
                    {
                        case ProductFilterType.Id:
                            // ProductFilterValue is cast to string before parsing. For example,
                            // "42" looks up product 42, while "abc" is logged and skipped.
                            if(int.TryParse((string)filter.ProductFilterValue, out int productId))
                            {
                                var queryById = new RequestObjectOfInt32()
                                {
                                    BrandID = CloudCommerceProConnection.BrandID.Value,
                                    Content = productId,
                                    SecurityHash = CloudCommerceProConnection.SecurityHash
                                };

                                var resultById = client.getProductByID(queryById);

                                if (!string.IsNullOrEmpty(resultById.ErrorMessage))
                                {
                                    Log.Error(string.Format("{0} - {1}", resultById.ErrorLevel, resultById.ErrorMessage));
                                    // This continue moves on to the next filter, so one failed
                                    // lookup does not stop the others.
                                    continue;
                                }
                                else
                                {
                                    records.Add((Product)resultById.Content);
                                }
                            }
                            else
                            {
                                Log.Error(string.Format("Failed to export product record {0}: The value you have provided is not a valid integer, the ID filter requires a type of integer.", filter.ProductFilterValue));
                            }
                        break;
                        case ProductFilterType.Barcode:
                            // The barcode is sent exactly as given, with no parsing or validation.
                            var queryByBarcode = new RequestObjectOfString()
                            {
                                BrandID = CloudCommerceProConnection.BrandID.Value,
                                Content = (string)filter.ProductFilterValue,
                                SecurityHash = CloudCommerceProConnection.SecurityHash
                            };

                            var resultByBarcode = client.getProductByBarcode(queryByBarcode);
                            
                            if (!string.IsNullOrEmpty(resultByBarcode.ErrorMessage))
                            {
                                Log.Error(string.Format("{0} - {1}", resultByBarcode.ErrorLevel, resultByBarcode.ErrorMessage));
                                continue;
                            }
                            else
                            {
                                records.Add((Product)resultByBarcode.Content);
                            }
                        break;
                    }

                }

                // Filtered results return here, before the range step, so ExportProductRanges has
                // no effect on them.
                return records;
            }
            else
            {
                var productsQuery = new APIProductGetProductListRequest();
                // With Take = 25 the request asks for Start 0 to End 25. Only this single window
                // is requested, with no further paging.
                productsQuery.Start = 0;

                if (this.Take.HasValue)
                {
                    productsQuery.End = this.Take.Value;
                }
                else
                {
                    productsQuery.End = 100;
                }

                var request = new RequestObjectOfAPIProductGetProductListRequest()
                {
                    BrandID = CloudCommerceProConnection.BrandID.Value,
                    Content = productsQuery,
                    SecurityHash = CloudCommerceProConnection.SecurityHash
                };

                var result = client.getProducts(request);

                if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    // Unlike the filtered path, an error here throws and ends the export.
                    throw new Exception(string.Format("{0} - {1}", result.ErrorLevel, result.ErrorMessage));
                }

                records = (ProductList)result.Content;

                // A single product carrying ApiFaults is treated as a failure response rather than
                // as data, and only its first fault is reported.
                if (records.Count == 1 && records[0].ApiFaults != null && records[0].ApiFaults.Count > 0)
                {
                    throw new Exception(string.Format("API Fault: ({0}) {1} - {2}.", records[0].ApiFaults[0].ErrorCode, records[0].ApiFaults[0].ErrorCodeType, records[0].ApiFaults[0].Detail));
                }

                if (ExportProductRanges)
                {
                    // Each product gets its own range lookup by ProductRangeID, and a new range
                    // client is built for every product.
                    foreach (Product rec in records)
                    {
                        // get the product ranges
                        var productRangeClient = new CloudCommerceProProductRangeClient("BasicHttpsBinding_CCPProductRanges", CloudCommerceProConnection.Environment, this.DebugLoggingEnabled);
                        var productRangeRequest = new CloudCommerceProApiProductRangeService.RequestObjectOfInt32()
                        {
                            BrandID = CloudCommerceProConnection.BrandID.Value,
                            Content = rec.ProductRangeID,
                            SecurityHash = CloudCommerceProConnection.SecurityHash
                        };

                        var result2 = productRangeClient.getProductRangeById(productRangeRequest);

                        if (!string.IsNullOrEmpty(result2.ErrorMessage))
                        {
                            Log.Error(string.Format("{0} - {1}", result2.ErrorLevel, result2.ErrorMessage));
                            // On error the product stays in the results but has no ProductRange
                            // set.
                            continue;
                        }

                        rec.ProductRange = (ProductRange)result2.Content;
                    }
                }

                return records;
            }
        }

        protected override string CloudCommerceProRecordFriendlyName()
        {
            return "products";
        }

        /// <summary>
        /// The product ID becomes the record's internal identifier.
        /// </summary>
        protected override string InternalId(Product record)
        {
            return record.ID.ToString();
        }
    }
}
