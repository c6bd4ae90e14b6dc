namespace WeltaFen.SageOne.Api.Objects.Invoice.Sales;

/// <summary>
/// Represents a sales quick entry in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class SalesQuickEntry : QuickEntry
{
}
