using Quaberia.Core.TypeConverters;
using Quaberia.ERP.SageEvolutionV7.Objects;

namespace Quaberia.ERP.SageEvolutionV7.TypeConverters
{
    /// <summary>
    /// Shows the list of fields customers are matched on in the task settings.
    /// </summary>
    public class MatchFieldsListTypeConverter : ListConverter<MatchFieldsEnum>
    {
    }
}
