/*
 * Pairs a From value with a To value. The parameterless constructor starts both as empty strings
 * rather than null.
 */
namespace Quaberia.Core.Objects
{
    public class Mapping
    {
        public string From { get; set; }
        public string To { get; set; }

        public Mapping()
        {
            From = string.Empty;
            To = string.Empty;
        }

        public Mapping(string from, string to)
        {
            From = from;
            To = to;
        }
    }
}
