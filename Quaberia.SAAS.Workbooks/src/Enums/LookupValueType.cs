/*
 * Two-member choice, Field or Value, used to classify lookup values.
 */
namespace Quaberia.SAAS.Workbooks.Enums
{
    public enum LookupValueType
    {
        Field,
        Value
    }
}
