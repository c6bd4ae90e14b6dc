/*
 * Two finance kinds; Commission, value 0, is the default for unset fields.
 */
namespace Quaberia.Ecommerce.Amazon.Objects
{
    public enum FinanceTypeEnum
    {
        Commission = 0,
        Refund = 1
    }
}
