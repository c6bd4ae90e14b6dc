/*
 * Currency record with name, code and symbol as strings.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Currency : BaseMintsoftObject
{
    public string Name { get; set; }
    public string Code { get; set; }
    public string Symbol { get; set; }
}
