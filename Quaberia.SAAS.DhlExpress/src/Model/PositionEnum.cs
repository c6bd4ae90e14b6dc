namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     Describes the position of the invoice
    /// </summary>
    public enum PositionEnum
    {
        /// <summary>
        /// Serialized by name as lowercase "left" or "right".
        /// </summary>
        left = 1,
        right = 2
    }
}
