namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     Describes the payment method
    /// </summary>
    public enum MethodEnum
    {
        /// <summary>
        /// This is the only member, so cash is the only payment method that can be sent.
        /// </summary>
        cash = 1
    }
}
