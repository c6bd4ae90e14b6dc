namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
    /// <summary>
    /// The operation to perform after evaluation
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// How a condition result combines with the next one.
        /// </summary>
        And = 0,
        Or = 1,
    }
}
