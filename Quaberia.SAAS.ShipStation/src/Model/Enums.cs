/*
 * Declares six plain enumerations for units, international shipping options, message severity and
 * order status. No member has an explicit value, so each one's number is its position, starting at
 * zero.
 */
namespace Quaberia.SAAS.ShipStation.Model
{
    public enum DimensionUnitEnum
    {
        inches,
        centimeters
    }

    public enum InternationalOptionContentEnum
    {
        merchandise,
        documents,
        gift,
        returned_goods,
        sample
    }

    public enum InternationalOptionNonDeliveryEnum
    {
        return_to_sender,
        treat_as_abandoned
    }

    public enum MessageTypeEnum
    {
        Info,
        Validation,
        Error
    }

    /// <summary>
    /// Here awaiting_payment is 0 and cancelled is 4. Inserting a member partway through renumbers
    /// every member after it.
    /// </summary>
    public enum OrderStatusEnum
    {
        awaiting_payment,
        awaiting_shipment,
        shipped,
        on_hold,
        cancelled
    }

    public enum WeightUnitEnum
    {
        pounds,
        ounces,
        grams
    }
}
