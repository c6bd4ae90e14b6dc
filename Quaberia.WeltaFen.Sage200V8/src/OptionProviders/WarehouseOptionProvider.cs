/*
 * Offers Name and Description rows from Warehouse as selectable options.
 */
namespace WeltaFen.Sage200V8.OptionProviders
{
    public class WarehouseOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT Name, Description FROM Warehouse";
    }
}
