namespace WeltaFen.Objects
{
    /// <summary>
    /// A list of Attachment objects.
    /// </summary>
    public class AttachmentCollection : BaseCollection<Attachment>
    {
    }
}
