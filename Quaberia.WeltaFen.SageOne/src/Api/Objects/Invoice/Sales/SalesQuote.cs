using System;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.Artefact;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.Tax;

namespace WeltaFen.SageOne.Api.Objects.Invoice.Sales;

/// <summary>
/// Represents a sales quote on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class SalesQuote : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the quote number.
    /// </summary>
    public string quote_number { get; set; }
        
    /// <summary>
    /// Gets or sets the name of the contact which this quote is for.
    /// </summary>
    public string contact_name { get; set; }

    /// <summary>
    /// Gets or sets the contact external identification number to search and synchronized invoice with external software.
    /// </summary>
    public string contact_reference { get; set; }

    /// <summary>
    /// Gets or sets the contact.
    /// </summary>
    public Contact.Contact contact { get; set; }

    /// <summary>
    /// Gets or sets the quote date.
    /// </summary>
    public DateTime? date { get; set; }

    /// <summary>
    /// Gets or sets the quote expire date.
    /// </summary>
    public DateTime? expiry_date { get; set; }

    /// <summary>
    /// Gets or sets the quote reference.
    /// </summary>
    public string reference { get; set; }

    /// <summary>
    /// Gets or sets the address free form.
    /// </summary>
    public string main_address_free_form { get; set; }

    /// <summary>
    /// Gets or sets the delivery address free form.
    /// </summary>
    public string delivery_address_free_form { get; set; }

    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    public Address main_address { get; set; }

    /// <summary>
    /// Gets or set the delivery address.
    /// </summary>
    public Address delivery_address { get; set; }

    /// <summary>
    /// Gets or sets the quote notes.
    /// </summary>
    public string notes { get; set; }

    /// <summary>
    /// Gets or sets the terms and conditions.
    /// </summary>
    public string terms_and_conditions { get; set; }

    /// <summary>
    /// Gets or sets the shipping net amount.
    /// </summary>
    public double? shipping_net_amount { get; set; }

    /// <summary>
    /// Gets or sets the shipping tax rate.
    /// </summary>
    public TaxRate shipping_tax_rate { get; set; }
        
    /// <summary>
    /// Gets or sets the shipping tax amount.
    /// </summary>
    public double? shipping_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the shipping tax breakdown.
    /// </summary>
    [XmlArrayItem("shipping_tax")]
    public TaxBreakdown[] shipping_tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the shipping total amount.
    /// </summary>
    public double? shipping_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the net amount.
    /// </summary>
    public double? net_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax amount.
    /// </summary>
    public double? tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount.
    /// </summary>
    public double? total_amount { get; set; }

    /// <summary>
    /// Gets or sets the currency.
    /// </summary>
    public Currency.Currency currency { get; set; }

    /// <summary>
    /// Gets or sets the exchange rate.
    /// </summary>
    public double? exchange_rate { get; set; }

    /// <summary>
    /// Gets or sets the shipping net amount in the base currency.
    /// </summary>
    public double? base_currency_shipping_net_amount { get; set; }

    /// <summary>
    /// Gets or sets the shipping tax amount in the base currency.
    /// </summary>
    public double? base_currency_shipping_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the shipping tax breakdown in the base currency.
    /// </summary>
    [XmlArrayItem("base_currency_shipping_tax")]
    public TaxBreakdown[] base_currency_shipping_tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the shipping total amount in the base currency.
    /// </summary>
    public double? base_currency_shipping_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the base currency net amount.
    /// </summary>
    public double? base_currency_net_amount { get; set; }

    /// <summary>
    /// Gets or sets the base currency tax amount.
    /// </summary>
    public double? base_currency_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the base currency total amount.
    /// </summary>
    public double? base_currency_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the quote's status.
    /// </summary>
    public Status status { get; set; }

    /// <summary>
    /// Gets or sets the quote lines.
    /// </summary>
    [XmlArrayItem("quote_line")]
    public InvoiceLine[] quote_lines { get; set; }
        
    /// <summary>
    /// Gets or sets the artefact tax analysis.
    /// </summary>
    public ArtefactTaxAnalysis[] tax_analysis { get; set; }
        
    /// <summary>
    /// Gets or sets the address region code for the client or supplier used to calculate taxes.
    /// </summary>
    public AddressRegion tax_address_region { get; set; }

    /// <summary>
    /// Gets or sets the applied withholding tax rate.
    /// </summary>
    public double? withholding_tax_rate { get; set; }

    /// <summary>
    /// Gets or sets the withholding tax amount.
    /// </summary>
    public double? withholding_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the withholding tax amount in the base currency.
    /// </summary>
    public double? base_currency_withholding_tax_amount { get; set; }
}
