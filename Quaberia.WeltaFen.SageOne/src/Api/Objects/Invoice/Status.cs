namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents a base invoice status on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class Status : BaseSageOneObject
{
}
