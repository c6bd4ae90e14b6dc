/*
 * Declares Country and CountryGroup, both with no members of their own, so each has exactly the
 * shape of BaseSageOneObject.
 */
namespace WeltaFen.SageOne.Api.Objects.Country
{
    public class Country : BaseSageOneObject
    {
    }

    public class CountryGroup : BaseSageOneObject
    {
    }
}
