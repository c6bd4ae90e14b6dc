/*
 * Lists four modes; Error has value 0, so an unset value means Error.
 */
namespace Quaberia.Ecommerce.Shopify.Model
{
    public enum AddressIdValidationEnum
    {
        Error,
        Warning,
        Create,
        None
    }
}
