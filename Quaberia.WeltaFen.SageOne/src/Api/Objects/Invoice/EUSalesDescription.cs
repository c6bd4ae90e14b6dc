namespace WeltaFen.SageOne.Api.Objects.Invoice;

/// <summary>
/// Represents an EU sales description on the Sage One system.
/// <list type="bullet">
/// <item>Draft = No ECSL Description</item>
/// <item>Despatched = Goods despatched from Isle of Man to an EU member</item>
/// <item>Triangulation = Goods from Isle of Man to an end EU customer via an intermediate trader</item>
/// <item>Supply Controller = Goods from Isle of Man to an EU business representative of an Isle of Man business</item>
/// <item>Pro Forma = Pro forma or customs clearance and duty may not be paid</item>
/// <item>Sale and return = Goods from an Isle of Man registered person to an EU member</item>
/// <item>Other = Any other description not listed</item>
/// </list>
/// </summary>
/// <remarks>
/// See the Sage One documentation at https://developer.sage.com.
/// </remarks>
public class EUSalesDescription : BaseSageOneObject
{
}
