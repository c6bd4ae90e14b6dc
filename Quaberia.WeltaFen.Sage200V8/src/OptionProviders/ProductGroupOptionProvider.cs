/*
 * Offers Code and Description rows from ProductGroup as selectable options.
 */
namespace WeltaFen.Sage200V8.OptionProviders
{
    public class ProductGroupOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT Code, Description FROM ProductGroup";
    }
}
