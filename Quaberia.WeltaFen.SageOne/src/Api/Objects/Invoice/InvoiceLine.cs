using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;
using WeltaFen.SageOne.Api.Objects.Product;
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents an invoice line in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class InvoiceLine : BaseSageOneObject
{
    /// <summary>
    /// Gets or sets the invoice line description.
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// Gets or sets the ID of the product being bought or sold.
    /// </summary>
    public string product_id { get; set; }
        
    /// <summary>
    /// Gets or sets the product being bought or sold.
    /// </summary>
    public Product.Product product { get; set; }

    /// <summary>
    /// Gets or sets the ID of the service being provided.
    /// </summary>
    public string service_id { get; set; }
        
    /// <summary>
    /// Gets or sets the service being provided.
    /// </summary>
    public Service service { get; set; }

    /// <summary>
    /// Gets or sets the ID of the nominal ledger account being credited or debited with the value of this invoice line.
    /// </summary>
    public string ledger_account_id { get; set; }
        
    /// <summary>
    /// Gets or sets the nominal ledger account being credited or debited with the value of this invoice line.
    /// </summary>
    public LedgerAccount.LedgerAccount ledger_account { get; set; }

    /// <summary>
    /// Gets or sets the quantity being bought or sold.
    /// </summary>
    public double? quantity { get; set; }
        
    /// <summary>
    /// Gets or sets the unit price per item.
    /// </summary>
    public double? unit_price { get; set; }

    /// <summary>
    /// Gets or sets the total net amount for this invoice line.
    /// </summary>
    public double? net_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the ID of the tax rate being applied to this invoice line.
    /// </summary>
    public string tax_rate_id { get; set; }
        
    /// <summary>
    /// Gets or sets the tax rate being applied to this invoice line.
    /// </summary>
    public TaxRate tax_rate { get; set; }
        
    /// <summary>
    /// Gets or sets the total amount for tax.
    /// </summary>
    public double? tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the amount of tax charged, broken down by tax rate.
    /// </summary>
    [XmlArrayItem("tax")]
    public TaxBreakdown[] tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the discount amount.
    /// </summary>
    public double? discount_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount for this invoice line.
    /// </summary>
    public double? total_amount { get; set; }

    /// <summary>
    /// Gets or sets the unit price per item in the base currency.
    /// </summary>
    public double? base_currency_unit_price { get; set; }

    /// <summary>
    /// Gets or sets the net amount in the base currency.
    /// </summary>
    public double? base_currency_net_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the tax amount in the base currency.
    /// </summary>
    public double? base_currency_tax_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the amount of tax charged in the base currency, broken down by tax rate.
    /// </summary>
    [XmlArrayItem("tax")]
    public TaxBreakdown[] base_currency_tax_breakdown { get; set; }
        
    /// <summary>
    /// Gets or sets the total amount in the base currency.
    /// </summary>
    public double? base_currency_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the discount amount in the base currency.
    /// </summary>
    public double? base_currency_discount_amount { get; set; }

    /// <summary>
    /// Gets or sets the EU sales description, if this sales line is part of an EU sale.
    /// </summary>
    public EUSalesDescription eu_sales_description { get; set; }
        
    /// <summary>
    /// Gets or sets the ID of the EU goods and services type, if this sales line is part of an EU sale.
    /// </summary>
    public string eu_goods_services_type_id { get; set; }

    /// <summary>
    /// Gets or sets the EU goods and services type, if this sales line is part of an EU sale.
    /// </summary>
    public EuGoodsServicesType eu_goods_services_type { get; set; }
        
}
