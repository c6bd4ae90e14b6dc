/*
 * Name/value pair record with an optional Internal flag.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model;

public class NameValue : BaseMintsoftObject
{
    public string Name { get; set; }
    public string Value { get; set; }
    public bool? Internal { get; set; }
}
