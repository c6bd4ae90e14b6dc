namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a link to a URL or its download resource.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Link
{
    /// <summary>
    /// Gets or sets the URL or a download URL.
    /// </summary>
    public string href { get; set; }

    /// <summary>
    /// Gets or sets the operation performed by the URL or the type of download being returned.
    /// </summary>
    public string rel { get; set; }

    /// <summary>
    /// Gets or sets the HTTP method associated with the URL or the file content type associated with the download.
    /// </summary>
    public string type { get; set; }
}
