/*
 * Holds one custom field as a name paired with a string value.
 */
namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class CustomField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
