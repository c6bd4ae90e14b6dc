using Quaberia.Core.TypeConverters;

namespace WeltaFen.Sage50.Objects
{
    public class MatchFieldsListTypeConverter : ListConverter<MatchFieldsEnum>
    {
        public MatchFieldsListTypeConverter()
        {
            // Label shown for values in the match field list.
            this.Label = "match field";
        }
    }

    public class DeliveryAddressMatchFieldsListTypeConverter : ListConverter<DeliveryAddressMatchFieldsEnum>
    {
        public DeliveryAddressMatchFieldsListTypeConverter()
        {
            // Label shown for values in the delivery address match field list.
            this.Label = "match field";
        }
    }
}
