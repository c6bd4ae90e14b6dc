/*
 * Invoice plus a Client, created empty and excluded from JSON.
 */
using Newtonsoft.Json;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.Model;

public class Invoice : API.Model.Invoice.Invoice
{
    [JsonIgnore]
    public Client Client { get; set; } = new ();
}
