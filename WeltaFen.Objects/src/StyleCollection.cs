namespace WeltaFen.Objects
{
    /// <summary>
    /// Represents a collection of Style
    /// </summary>
    public class StyleCollection : BaseCollection<Style>
    {
        /// <summary>
        /// Empty default constructor
        /// </summary>
        public StyleCollection()
            : base()
        { }
    }
}
