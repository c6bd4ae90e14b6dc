/*
 * Contract for API models exposing a URL, a help URL and an ID, all as strings.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Interfaces
{
    public interface IBlueparkModel
    {
        string URL { get; set; }
        string HelpURL { get; set; }
        string ID { get; set; }
    }
}
