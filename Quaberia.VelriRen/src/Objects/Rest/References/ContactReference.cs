/*
 * Points to a contact, with a typed Contact record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ContactReference : BaseFetchableReference<Contact> { }
}
