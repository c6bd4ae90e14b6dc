/*
 * A transaction type with no members beyond BaseTransaction.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    public class GiftCard : BaseTransaction { }
}
