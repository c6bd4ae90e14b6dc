namespace WeltaFen.Objects
{
    /// <summary>
    /// Represents a collection of Supplier
    /// </summary>
    public class SupplierCollection : BaseCollection<Supplier>
    {
        /// <summary>
        /// Empty default constructor
        /// </summary>
        public SupplierCollection()
            : base()
        { }
    }
}
