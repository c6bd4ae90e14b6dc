/*
 * Offers Name and Description rows from PriceBand as selectable options.
 */
namespace WeltaFen.Sage200V8.OptionProviders
{
    public class PriceBandOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT Name, Description FROM PriceBand";
    }
}
