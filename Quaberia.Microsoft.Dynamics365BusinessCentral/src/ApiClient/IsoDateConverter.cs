/*
 * Makes Newtonsoft's ISO converter write and read dates as year-month-day only, with no time part.
 */
using Newtonsoft.Json.Converters;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    public class IsoDateConverter : IsoDateTimeConverter
    {
        public IsoDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
