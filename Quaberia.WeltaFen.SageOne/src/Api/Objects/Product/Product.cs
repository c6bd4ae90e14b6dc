using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Product;

/// <summary>
/// Represents a product in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Product : Goods
{
    /// <summary>
    /// Gets or sets the ID of the purchase ledger account used to set the purchase price nominal code for this product.
    /// </summary>
    public string purchase_ledger_account_id { get; set; }
        
    /// <summary>
    /// Gets or sets the purchase ledger account used to set the purchase price nominal code for this product.
    /// </summary>
    public LedgerAccount.LedgerAccount purchase_ledger_account { get; set; }

    /// <summary>
    /// Gets or sets the ID of the purchase tax rate used to set the tax rate when this product is added as a purchase invoice line.
    /// </summary>
    public string purchase_tax_rate_id { get; set; }
        
    /// <summary>
    /// Gets or sets the purchase tax rate used to set the tax rate when this product is added as a purchase invoice line.
    /// </summary>
    public Tax.TaxRate purchase_tax_rate { get; set; }

    /// <summary>
    /// Gets or sets the purchase price of the product, excluding value added tax.
    /// </summary>
    public double? cost_price { get; set; }

    /// <summary>
    /// Gets or sets the sales prices for this product.
    /// </summary>
    [XmlArrayItem("sales_price")]
    public ProductSalesPrice[] sales_prices { get; set; }
}
