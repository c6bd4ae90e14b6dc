/*
 * Status record with name plus colour and text colour strings.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Status : BaseMintsoftObject
{
    public string Name { get; set; }
    public string Colour { get; set; }
    public string TextColour { get; set; }
}
