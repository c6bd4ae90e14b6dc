/*
 * Severity of a recorded error; Error is the default value, zero.
 */
namespace Quaberia.Ecommerce.Bluepark.Enums
{
    public enum ErrorSeverity
    {
        Error,
        Warning
    }
}
