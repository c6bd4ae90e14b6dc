/*
 * Defines two option lists: one picks New or All, and the other picks a date field or None.
 */
namespace Quaberia.SAAS.ShipStation.Objects
{
    public enum ExportNewAllEnum { New, All }
    public enum OrderDateFilteringEnum { None, CreatedDate, ModifiedDate, OrderDate, PaymentDate }
}
