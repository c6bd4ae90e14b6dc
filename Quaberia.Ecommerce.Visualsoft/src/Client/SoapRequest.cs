/*
 * Pairs a method name with a typed body, both set by the caller.
 */
namespace Quaberia.Ecommerce.Visualsoft.Client
{
    public class SoapRequest<TBody>
    {
        public string Method { get; set; }

        public TBody Body { get; set; }
    }
}
