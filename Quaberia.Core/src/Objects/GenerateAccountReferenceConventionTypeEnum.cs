/*
 * Conventions for building an account reference from company or personal name parts.
 */
namespace Quaberia.Core.Objects
{
    public enum GenerateAccountReferenceConventionTypeEnum
    {
        CompanyOtherwiseFullname,

        CompanyOtherwiseForenameSurname,

        CompanyOtherwiseSurnameFullname,

        ForenameSurname,

        SurnameForename
    }
}
