namespace WeltaFen.Objects
{
    /// <summary>
    /// Collection of Item Objects
    /// </summary>
    public class ItemCollection : BaseCollection<Item>
    {
        /// <summary>
        /// Holds the invoice lines; parameterless so XmlSerializer can create it.
        /// </summary>
        public ItemCollection() {}
    }
}
