namespace WeltaFen.SageOne.Api.Objects.BankAccount;

/// <summary>
/// Represents a bank account journal code in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BankAccountJournalCode
{
    /// <summary>
    /// Gets or sets the transaction identifier.
    /// </summary>
    public string transaction_id { get; set; }

    /// <summary>
    /// Gets or sets the journal name.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// Gets or sets the journal code.
    /// </summary>
    public string code { get; set; }

    /// <summary>
    /// Gets or sets the journal type identifier.
    /// </summary>
    public string journal_code_type_id { get; set; }
        
    /// <summary>
    /// Gets or sets the control name.
    /// </summary>
    public string control_name { get; set; }

    /// <summary>
    /// Gets or sets the reserved flag.
    /// </summary>
    public string reserved { get; set; }
}
