/*
 * Declares no members of its own, so it has exactly the shape of BaseSageOneObject.
 */
namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class AddressType : BaseSageOneObject
    {
    }
}
