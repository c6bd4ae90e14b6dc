namespace WeltaFen.Objects
{
    /// <summary>
    /// Holds TaxRate items with no behaviour beyond the base collection.
    /// </summary>
    public class TaxRateCollection : BaseCollection<TaxRate>
    {
        /// <summary>
        /// Empty default constructor
        /// </summary>
        public TaxRateCollection() : base()
        { }

    }
}
