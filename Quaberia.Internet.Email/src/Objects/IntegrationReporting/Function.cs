/*
 * Lists fourteen comparison kinds, numbered 0 to 13 in alphabetical order. The numbers are
 * explicit, so inserting a name in sorted order keeps the existing values, and a new member needs
 * 14.
 */
namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
    /// <summary>
    /// The functions to perform
    /// </summary>
    public enum Function
    {
        Contains = 0,
        Equal = 1,
        GreaterThan = 2,
        GreaterThanOrEqualTo = 3,
        LessThan = 4,
        LessThanOrEqualTo = 5,
        NotContains = 6,
        NotEqual = 7,
        NotStartsWith = 8,
        StartsWith = 9,
        StringLengthGreaterThan = 10,
        StringLengthGreaterThanOrEqualTo = 11,
        StringLengthLessThan = 12,
        StringLengthLessThanOrEqualTo = 13,
    }
}
