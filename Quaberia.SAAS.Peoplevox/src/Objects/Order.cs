/*
 * Abstract bases for orders and order lines. Each subclass must report its order number, so code
 * holding any order or line can find the order it belongs to.
 */
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    public abstract class BaseOrder : BaseObject
    {
        public abstract string GetOrderNumber();
    }

    public abstract class OrderItem : BaseObject
    {
        [FieldQuoted]
        public string Line;
        [FieldQuoted]
        public string Sequence;
        [FieldQuoted]
        public string ItemCode;
        [FieldQuoted]
        public string RequestedDeliveryDate;

        public abstract string GetOrderNumber();
    }
}
