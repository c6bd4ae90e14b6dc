using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;

namespace WeltaFen.SageOne.Api.Objects.BankAccount;

/// <summary>
/// Represents a bank account in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BankAccount : BaseSageOneFilterableObject
{
    /// <summary>
    /// Gets or sets the time and date on which the account was deleted.
    /// </summary>
    public string deleted_at { get; set; }

    /// <summary>
    /// Gets or sets the bank account details.
    /// </summary>
    public BankAccountDetails bank_account_details { get; set; }
        
    /// <summary>
    /// Gets or sets the ledger bank account.
    /// </summary>
    public LedgerAccount.LedgerAccount ledger_account { get; set; }

    /// <summary>
    /// Gets or sets the bank account type.
    /// </summary>
    public BaseSageOneObject bank_account_type { get; set; }

    /// <summary>
    /// Gets or sets the bank account balance.
    /// </summary>
    public double? balance { get; set; }
        
    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    public Address main_address { get; set; }

    /// <summary>
    /// Gets or sets the main contact person.
    /// </summary>
    public BankAccountMainContactPerson main_contact_person { get; set; }

    /// <summary>
    /// Gets or sets the bank account nominal code.
    /// </summary>
    public int? nominal_code { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the account is editable.
    /// </summary>
    public bool? editable { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the account is deletable.
    /// </summary>
    public bool? deletable { get; set; }
        
    /// <summary>
    /// Gets or sets the bank account journal code.
    /// </summary>
    public BankAccountJournalCode journal_code { get; set; }
}
