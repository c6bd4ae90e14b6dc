namespace WeltaFen.SageOne.Api.Objects.Invoice.Purchase;

/// <summary>
/// Represents a purchase quick entry in the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class PurchaseQuickEntry : QuickEntry
{
}
