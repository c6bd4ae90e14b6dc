using System;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;
using WeltaFen.SageOne.Api.Objects.Tax;
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents the base of a quick entry in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class QuickEntry : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the time and date on which the item was deleted.
    /// </summary>
    public DateTime? deleted_at { get; set; }

    /// <summary>
    /// Gets or sets the quick entry type.
    /// </summary>
    public QuickEntryType quick_entry_type { get; set; }

    /// <summary>
    /// Gets or sets the name of the contact.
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
    /// Gets or sets the invoice date.
    /// </summary>
    public DateTime? date { get; set; }

    /// <summary>
    /// Gets or sets the invoice reference.
    /// </summary>
    public string reference { get; set; }
        
    /// <summary>
    /// Gets or sets the ledger account.
    /// </summary>
    public LedgerAccount.LedgerAccount ledger_account { get; set; }

    /// <summary>
    /// Gets or sets the invoice details.
    /// </summary>
    public string details { get; set; }

    /// <summary>
    /// Gets or sets the net amount of the invoice.
    /// </summary>
    public double? net_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the tax rate.
    /// </summary>
    public TaxRate tax_rate { get; set; }
        
    /// <summary>
    /// Gets or sets the tax amount of the invoice.
    /// </summary>
    public double? tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax breakdown for each tax rate
    /// </summary>
    [XmlArrayItem("tax")]
    public TaxBreakdown[] tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the total amount of the invoice, including tax.
    /// </summary>
    public double? total_amount { get; set; }

    /// <summary>
    /// Gets or sets the total amount of the invoice that is still unpaid.
    /// </summary>
    public double? outstanding_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the currency that was used to create the invoice.
    /// </summary>
    public Currency.Currency currency { get; set; }

    /// <summary>
    /// Gets or sets the exchange rate between invoice currency and base currency.
    /// </summary>
    public double? exchange_rate { get; set; }

    /// <summary>
    /// Gets or sets the net amount in the base currency.
    /// </summary>
    public double? base_currency_net_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax amount in the base currency.
    /// </summary>
    public double? base_currency_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the tax breakdown for each tax rate in the base currency
    /// </summary>
    [XmlArrayItem("tax")]
    public TaxBreakdown[] base_currency_tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the total amount in the base currency, including tax.
    /// </summary>
    public double? base_currency_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the outstanding amount in the base currency.
    /// </summary>
    public double? base_currency_outstanding_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the invoice's status.
    /// </summary>
    public Status status { get; set; }

    /// <summary>
    /// Gets or sets the payment allocations.
    /// </summary>
    [XmlArrayItem("payment_allocation")]
    public Allocation[] payment_allocations { get; set; }

    /// <summary>
    /// Gets or sets the address region code for the client or supplier used to calculate taxes.
    /// </summary>
    public AddressRegion tax_address_region { get; set; } 
}
