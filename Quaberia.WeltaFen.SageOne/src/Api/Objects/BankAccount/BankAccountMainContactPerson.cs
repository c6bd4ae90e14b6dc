namespace WeltaFen.SageOne.Api.Objects.BankAccount;

/// <summary>
/// Represents a main contact person in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class BankAccountMainContactPerson
{
    /// <summary>
    /// Gets or sets the name of the person you deal with.
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// Gets or sets the job title of the person you deal with.
    /// </summary>
    public string job_title { get; set; }

    /// <summary>
    /// Gets or sets the telephone number of the person you deal with. Include the international dialling code if necessary.
    /// </summary>
    public string telephone { get; set; }

    /// <summary>
    /// Gets or sets the mobile number of the person you deal with. Include the international dialling code if necessary.
    /// </summary>
    public string mobile { get; set; }

    /// <summary>
    /// Gets or sets the email address of the person you deal with.
    /// </summary>
    public string email { get; set; }

    /// <summary>
    /// Gets or sets the fax number of the person you deal with. Include the international dialling code if necessary.
    /// </summary>
    public string fax { get; set; }
}
