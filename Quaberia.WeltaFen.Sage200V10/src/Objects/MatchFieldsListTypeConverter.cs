using Quaberia.Core.TypeConverters;

namespace WeltaFen.Sage200V10.Objects
{
    public class MatchFieldsListTypeConverter : ListConverter<MatchFieldsEnum>
    {
        public MatchFieldsListTypeConverter()
        {
            // Label shown for values in the match field list.
            this.Label = "match field";
        }
    }
}
