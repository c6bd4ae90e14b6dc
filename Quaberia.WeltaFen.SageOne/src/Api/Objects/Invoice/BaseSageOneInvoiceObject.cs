using System;
using WeltaFen.SageOne.Api.Objects.Artefact;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.Tax;
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a base Sage One invoice object.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BaseSageOneInvoiceObject : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the ID of the contact which this invoice is for.
    /// </summary>
    public string contact_id { get; set; }

    /// <summary>
    /// Gets or sets the name of the contact which this invoice is for.
    /// </summary>
    public string contact_name { get; set; }

    /// <summary>
    /// Gets or sets the contact external identification number to search and synchronized invoice with external software.
    /// </summary>
    public string contact_reference { get; set; }

    /// <summary>
    /// Gets or sets the contact which this invoice is for.
    /// </summary>
    public Contact.Contact contact { get; set; }

    /// <summary>
    /// Gets or sets the invoice date.
    /// </summary>
    public DateTime? date { get; set; }

    /// <summary>
    /// Gets or sets the last paid date.
    /// </summary>
    public string last_paid { get; set; }

    /// <summary>
    /// Gets or sets reference details about the invoice.
    /// </summary>
    public string reference { get; set; }

    /// <summary>
    /// Gets or sets detailed notes entered by the sale person such as details about orders or jobs.
    /// </summary>
    public string notes { get; set; }

    /// <summary>
    /// Gets or sets the net amount of the invoice.
    /// </summary>
    public double? net_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax amount of the invoice.
    /// </summary>
    public double? tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount of the invoice, including tax.
    /// </summary>
    public double? total_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount of the invoice that has been paid.
    /// </summary>
    public double? total_paid { get; set; }

    /// <summary>
    /// Gets or sets the total amount of the invoice that is still unpaid.
    /// </summary>
    public double? outstanding_amount { get; set; }

    /// <summary>
    /// Gets or sets the total quantity.
    /// </summary>
    public double total_quantity { get; set; }

    /// <summary>
    /// Gets or sets the ID of the currency that was used to create the invoice.
    /// </summary>
    public string currency_id { get; set; }
        
    /// <summary>
    /// Gets or sets the currency that was used to create the invoice.
    /// </summary>
    public Currency.Currency currency { get; set; }

    /// <summary>
    /// Gets or sets the exchange rate between invoice currency and base currency.
    /// </summary>
    public double? exchange_rate { get; set; }

    /// <summary>
    /// Gets or sets the inverse exchange rate between invoice currency and base currency.
    /// </summary>
    public double? inverse_exchange_rate { get; set; }

    /// <summary>
    /// Gets or sets the net amount in the base currency.
    /// </summary>
    public double? base_currency_net_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax amount in the base currency.
    /// </summary>
    public double? base_currency_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount in the base currency, including tax.
    /// </summary>
    public double? base_currency_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the outstanding amount in the base currency.
    /// </summary>
    public double? base_currency_outstanding_amount { get; set; }

    /// <summary>
    /// Gets or sets the ID of the invoice status.
    /// </summary>
    public string status_id { get; set; }
        
    /// <summary>
    /// Gets or sets the invoice's status.
    /// </summary>
    public Status status { get; set; }
        
    /// <summary>
    /// Gets or sets the reason why this artefact is voided (e.g. Admin Error, Freeze, Other).
    /// </summary>
    public string void_reason { get; set; }

    /// <summary>
    /// Gets or sets the invoice tax analysis.
    /// </summary>
    [XmlArrayItem("tax")]
    public ArtefactTaxAnalysis[] tax_analysis { get; set; }

    /// <summary>
    /// Gets or sets the artefact detailed tax analysis.
    /// </summary>
    public ArtefactDetailedTaxAnalysis detailed_tax_analysis { get; set; }

    /// <summary>
    /// Gets or sets the payment allocations.
    /// </summary>
    [XmlArrayItem("payment_allocation")]
    public Allocation[] payment_allocations { get; set; }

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
    /// Gets or sets a value indicating whether the invoice tax was reconciled.
    /// </summary>
    public bool? tax_reconciled { get; set; }

    /// <summary>
    /// Gets or sets the invoice migration flag.
    /// </summary>
    public bool? migrated { get; set; }
}
