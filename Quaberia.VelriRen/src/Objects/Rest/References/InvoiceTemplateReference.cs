/*
 * Points to an invoice template, with an InvoiceTemplate record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class InvoiceTemplateReference : BaseFetchableReference<InvoiceTemplate> { }
}
