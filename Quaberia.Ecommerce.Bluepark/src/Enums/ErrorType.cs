/*
 * Where an error arose: pre-validation, import, or unknown; PreValidation is the default.
 */
namespace Quaberia.Ecommerce.Bluepark.Enums
{
    public enum ErrorType
    {
        PreValidation,
        Import,
        Unknown
    }
}
