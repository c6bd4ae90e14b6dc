namespace WeltaFen.SageOne.Api.Objects.BankAccount;

/// <summary>
/// Represents a bank account details in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BankAccountDetails
{
    /// <summary>
    /// Gets or sets the bank account name.
    /// </summary>
    public string account_name { get; set; }

    /// <summary>
    /// Gets or sets the bank account number.
    /// </summary>
    public string account_number { get; set; }

    /// <summary>
    /// Gets or sets the sort code.
    /// </summary>
    public string sort_code { get; set; }

    /// <summary>
    /// Gets or sets the bic code.
    /// </summary>
    public string bic { get; set; }

    /// <summary>
    /// Gets or sets the iban.
    /// </summary>
    public string iban { get; set; }
}
