/*
 * Client record holding short name, name, code and NIREORINumber strings.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Client : BaseMintsoftObject
{
    public string ShortName { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
    public string NIREORINumber { get; set; }
}
