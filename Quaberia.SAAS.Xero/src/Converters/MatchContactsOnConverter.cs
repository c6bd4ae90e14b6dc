/*
 * Configures a list converter for MatchContactsOn values, with its Label set to "match field".
 */
using Quaberia.Core.TypeConverters;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero.Converters
{
    public class MatchContactsOnConverter : ListConverter<MatchContactsOn>
    {
        public MatchContactsOnConverter() : base()
        {
            Label = "match field";
        }
    }
}
