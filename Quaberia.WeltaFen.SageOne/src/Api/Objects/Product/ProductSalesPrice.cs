/*
 * Data object for one named sales price, with a flag for whether the price includes tax and a link
 * to its price type by id and object.
 */
namespace WeltaFen.SageOne.Api.Objects.Product
{
    public class ProductSalesPrice : BaseSageOneObject
    {
        public double? price { get; set; }
        public bool? price_includes_tax { get; set; }
        public string price_name { get; set; }
        public string product_sales_price_type_id { get; set; }
        public ProductSalesPriceType product_sales_price_type { get; set; }
    }
}
