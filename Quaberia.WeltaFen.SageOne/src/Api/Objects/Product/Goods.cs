using System;

namespace WeltaFen.SageOne.Api.Objects.Product;

/// <summary>
/// Represents a sellable item in the Sage One system. This entity is either a <see cref="Product"/> or a <see cref="Service"/>.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Goods : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the time and date on which the item was deleted. If the item was deleted, the value of
    /// <see cref="active"/> will be <c>false</c>.
    /// </summary>
    public DateTime? deleted_at { get; set; }

    /// <summary>
    /// Gets or sets a human-readable item code used on invoices and other documents, to help identify the item being sold.
    /// </summary>
    public string item_code { get; set; }

    /// <summary>
    /// Gets or sets the item description shown on generated invoices and other documents.
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// Gets or sets extra information about the item not printed on invoices and other documents, to help you with internal
    /// item tracking.
    /// </summary>
    public string notes { get; set; }

    /// <summary>
    /// Gets or sets the ID of the sales ledger account used to set the sales price nominal code for this item.
    /// </summary>
    public string sales_ledger_account_id { get; set; }
        
    /// <summary>
    /// Gets or sets the sales ledger account used to set the sales price nominal code for this item.
    /// </summary>
    public LedgerAccount.LedgerAccount sales_ledger_account { get; set; }

    /// <summary>
    /// Gets or sets the ID of the sales tax rate used to set the tax rate when this item is added as a sales invoice line.
    /// </summary>
    public string sales_tax_rate_id { get; set; }
        
    /// <summary>
    /// Gets or sets the sales tax rate used to set the tax rate when this item is added as a sales invoice line.
    /// </summary>
    public Tax.TaxRate sales_tax_rate { get; set; }
        
    /// <summary>
    /// Gets or sets the unique identifier of linked records in an external system.
    /// </summary>
    public string source_guid { get; set; }

    /// <summary>
    /// Gets or sets the description shown on purchase ledgers the item is used in.
    /// </summary>
    public string purchase_description { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the item appears when Sage One searches for a sales or purchase
    /// ledger item. If this property is <c>false</c>, Sage One only shows the item if the same item is already entered
    /// on the ledger.
    /// </summary>
    public bool? active { get; set; }
}
