namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for an object that has a code.
    /// </summary>
    public interface IHasCode
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        string Code { get; set; }
    }
}
