namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for ContactCollection.
    /// </summary>
    public class ContactCollection : BaseCollection<Contact>
    {
    }
}
