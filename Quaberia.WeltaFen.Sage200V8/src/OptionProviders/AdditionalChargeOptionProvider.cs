/*
 * Offers Code and Name rows from SOPAdditionalCharge as selectable options.
 */
namespace WeltaFen.Sage200V8.OptionProviders
{
    public class AdditionalChargeOptionProvider : BaseOptionProvider
    {
        public override string Query => "SELECT Code, Name FROM SOPAdditionalCharge";
    }
}
