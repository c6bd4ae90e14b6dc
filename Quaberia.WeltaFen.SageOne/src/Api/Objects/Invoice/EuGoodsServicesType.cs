namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents an EU goods and services types on the Sage One system.
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class EuGoodsServicesType : BaseSageOneObject
{

}
