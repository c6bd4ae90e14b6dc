using System;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.Tax;
using WeltaFen.SageOne.Api.Objects.Transaction;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects.Artefact;

namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a base sales invoice on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BaseSageOneSalesInvoiceObject : BaseSageOneInvoiceObject
{
    /// <summary>
    /// Gets or sets a list of links.
    /// </summary>
    [XmlArrayItem("link")]
    public Link[] links { get; set; }
        
    /// <summary>
    /// Gets or sets a value indicating whether the sales invoice is editable.
    /// </summary>
    public bool? editable { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the sales invoice is VAT reverse charged.
    /// </summary>
    public bool? vat_reverse_charge { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the sales invoice is Exempt VAT or Taxable (e.g. Exempt, Taxable).
    /// </summary>
    public string tax_calculation_method { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the destination consignment is enable or disable.
    /// </summary>
    public bool? destination_consignment { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the destination VAT rate in use or not.
    /// </summary>
    public bool? destination_vat_rates_in_use { get; set; }
        
    /// <summary>
    /// Gets or sets the registered office address of the contact in free form text, as it appears on the invoice.
    /// </summary>
    public string main_address_free_form { get; set; }

    /// <summary>
    /// Gets or sets the registered office address of the contact.
    /// </summary>
    public Address main_address { get; set; }

    /// <summary>
    /// Gets or sets the delivery address of the contact in free form text, as it appears on the invoice.
    /// </summary>
    public string delivery_address_free_form { get; set; }

    /// <summary>
    /// Gets or sets the delivery address of the contact.
    /// </summary>
    public Address delivery_address { get; set; }

    /// <summary>
    /// Gets or sets the terms and conditions applicable to the invoice.
    /// </summary>
    public string terms_and_conditions { get; set; }
        
    /// <summary>
    /// Gets or sets the net amount for shipping fees.
    /// </summary>
    public double? shipping_net_amount { get; set; }
        
    /// <summary>
    /// Gets or sets the ID of the shipping tax rate that was used to calculate the tax on the shipping amount.
    /// </summary>
    public string shipping_tax_rate_id { get; set; }
        
    /// <summary>
    /// Gets or sets the shipping tax rate that was used to calculate the tax on the shipping amount.
    /// </summary>
    public TaxRate shipping_tax_rate { get; set; }
        
    /// <summary>
    /// Gets or sets the shipping tax amount.
    /// </summary>
    public double? shipping_tax_amount { get; set; }

    /// <summary>
    /// Gets or sets the list of tax rates and amounts included in the shipping charge.
    /// </summary>
    [XmlArrayItem("shipping_tax")]
    public TaxBreakdown[] shipping_tax_breakdown { get; set; }

    /// <summary>
    /// Gets or sets the total amount for shipping fees, including tax.
    /// </summary>
    public double? shipping_total_amount { get; set; }

    /// <summary>
    /// Gets or sets the transaction type.
    /// </summary>
    public TransactionType transaction_type { get; set; }

    /// <summary>
    /// Gets or sets the date of the invoice deletion.
    /// </summary>
    public DateTime? deleted_at { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the invoice is subject to CIS (Construction Industry Scheme) deduction.
    /// </summary>
    public bool? is_cis { get; set; }

    /// <summary>
    /// Gets or sets the amount for which the CIS could be deducted at source by supplier using the discount rate.
    /// </summary>
    public double? cis_applicable_amount { get; set; }

    /// <summary>
    /// Gets or sets the amount for which the CIS could be deducted at source by supplier using the discount rate.
    /// </summary>
    public double? base_currency_cis_applicable_amount { get; set; }

    /// <summary>
    /// Gets or sets the total after the CIS (Construction Industry Scheme) net amount.
    /// </summary>
    public double? total_after_cis_deduction { get; set; }

    /// <summary>
    /// Gets or sets the total after the CIS (Construction Industry Scheme) net amount.
    /// </summary>
    public double? base_currency_total_after_cis_deduction { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the invoice has CIS labour line(s).
    /// </summary>
    public bool? has_cis_labour { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the invoice has CIS material line(s).
    /// </summary>
    public bool? has_cis_materials { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the invoice has been sent.
    /// </summary>
    public bool? sent { get; set; }
}
